/*
 * Runs one play session as a lazily created singleton. ControlBtn.Awake calls Init, which wires
 * the UI, sets the stage texture and starts DollInit, whose batches end by switching gameState
 * from Wait to GamePlaying. From then on, FixedUpdate drives the turn timer, ticks the controller,
 * checks for the out-of-coins ad panel and refreshes the UI. The ad panel sets gameState to Ads,
 * which stops those ticks until AdsEnd restores GamePlaying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Manager_Game : MonoBehaviour
{
	private static Manager_Game instance = null;
	
	/// <summary>
	/// Creates a "Manager" GameObject with this component on first use, so Init can be called
	/// before any scene object of this type exists.
	/// </summary>
	public static Manager_Game getInstance
	{
		get
		{
			if (instance == null)
			{
				var manager = new GameObject("Manager");
				instance = manager.AddComponent<Manager_Game>();
			}
			
			return instance;
		}
	}

	private ControlBtn _controller;
	private Transform[] _dollPos;
	private GameObject[] _dollprefabs;
	private float _curTime = 0;
	private UIProgressBar _timeAttack, _goalUI;
	private UILabel _coinUI;
	private GameObject _AdsObj;
	private float _adsTime;
	/// <summary>
	/// Set when ControlBtn or ExitCheck opens a result popup; while it is true, AdsStart will not
	/// open the ad panel.
	/// </summary>
	public bool _resultPopup=false;
	//Sound
	private bool _playSound;
	private bool _isPopup = false;

	public void Init()
	{
		if (Advertisement.isSupported)
		{
			string gameId = INI.Ads_GameID_AN;
				Debug.Log("Is Android Ads Initialize");
			Advertisement.Initialize(gameId, INI.IsDebug);
		}

		// GetComponentsInChildren includes DollDropPos's own Transform at index 0, which is why
		// DropDoll picks spots from 1 upward.
		_dollPos = GameObject.Find("DollDropPos").GetComponentsInChildren<Transform>();

		MainSystem.GameUIRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
		_controller = MainSystem.GameUIRoot.transform.Find("Controller/Control").GetComponentInChildren<ControlBtn>();
		_timeAttack = MainSystem.GameUIRoot.transform.Find("Info/TimeAttack").GetComponent<UIProgressBar>();
		_goalUI = MainSystem.GameUIRoot.transform.Find("Info/Goal").GetComponent<UIProgressBar>();
		_coinUI = MainSystem.GameUIRoot.transform.Find("Info/Coin").GetComponentInChildren<UILabel>();

		setMedal();
	
		// Each texture is placed by the number in the third underscore-separated part minus one,
		// so a third part of "3" goes to slot 2; the slot equal to curStage is used.
		Texture[] temp = Resources.LoadAll<Texture>(INI.t_Crane);
		Texture[] textures = new Texture[temp.Length];
		for (int i = 0; i < temp.Length; i++)
		{
			string[] namesplit = temp[i].name.Split('_');
			int index=int.Parse(namesplit[2]);
			index--;
			textures[index] = temp[i];
		}

		Material mat = Resources.Load<Material>(INI.m_Crane);
		mat.SetTexture("_MainTex", textures[MainSystem.curStage]);
		
		MainSystem.GameUIRoot.transform.Find("Etc/GameEnd").GetComponent<UIButton>().onClick = Utillity.getEvent(BackBtn.getinstance, new string[] { "Close" }, null);

		GameObject btn = MainSystem.GameUIRoot.transform.Find("Etc/Help").gameObject;
		btn.GetComponent<UIButton>().onClick = Utillity.getEvent(this, new string[] { "CreatePopup" }, btn);

		btn = MainSystem.GameUIRoot.transform.Find("Controller/Skill_Storm").gameObject;
		btn.GetComponent<UIButton>().onClick = Utillity.getEvent(this, new string[] { "SkillBtn" }, btn);

		btn = MainSystem.GameUIRoot.transform.Find("Controller/Skill_Move").gameObject;
		btn.GetComponent<UIButton>().onClick = Utillity.getEvent(this, new string[] { "SkillBtn" }, btn);

		btn = MainSystem.GameUIRoot.transform.Find("Controller/Skill_Move_hor").gameObject;
		btn.GetComponent<UIButton>().onClick = Utillity.getEvent(this, new string[] { "SkillBtn" }, btn);

		StartCoroutine(DollInit());
		MyUI();
	}

	IEnumerator DollInit()
	{
		MainSystem.dollCount = 0;

		// Drops in full batches of Doll_Count, 0.7 s apart, then the remainder; 23 dolls with a
		// batch of 10 gives 10, 10, then 3. A remainder of 0 drops nothing.
		int dollcount = Table_Stage.getInstance.pDic[MainSystem.curStage].dollCount;
		for (int i = 0; i < dollcount / INI.Doll_Count; i++)
		{
			DropDoll(MainSystem.curStage, INI.Doll_Count);
			yield return new WaitForSeconds(0.7f);
		}

		DropDoll(MainSystem.curStage, dollcount % INI.Doll_Count);
		yield return new WaitForSeconds(0.5f);

		if (MainSystem.gameState == INI.GameState.Wait)
		{
			MainSystem.gameState = INI.GameState.GamePlaying;
			GameObject.Find("BG/BackGrounds/StartWall").SetActive(false);

			SoundManager.getInstance.PlayFx(19);
		}
	}
	
	/// <summary>
	/// The controller is ticked here too, so claw motion advances in fixed steps; Time.deltaTime
	/// inside FixedUpdate gives the fixed step length.
	/// </summary>
	void FixedUpdate()
	{
		switch (MainSystem.gameState)
		{
			case INI.GameState.GamePlaying:
				// The turn timer only runs while the claw waits. Two seconds before TimeLimit the
				// warning plays once, and at TimeLimit the claw drops on its own, which DownBtn
				// allows only with a coin left.
				if (_controller.isState(ControlBtn.DownState.Wait))
				{
					_curTime += Time.deltaTime;

					if (_curTime > INI.TimeLimit - 2 && !_playSound)
					{
						_playSound = true;
						SoundManager.getInstance.PlayFx(9);
					}

					if (_curTime > INI.TimeLimit)
					{
						Debug.Log("Time limit");

						_curTime = 0;
						_controller.DownBtn();
					}
				}
				else if (_controller.isState(ControlBtn.DownState.Reset))
				{
					// Reset rearms the warning and restarts the timer for the next turn.
					_playSound = false;
					_curTime = 0;
				}
				_controller.MyUpdate();
				AdsStart();
				MyUI();
				break;
			case INI.GameState.Pause:
				break;
			default:
				break;
		}
	}

	#region Create Dolls

	void DropDoll(int grade, int count)
	{
		int[] dollID=Table_Stage.getInstance.pDic[grade].myDolls;

		// The prefab list is built once, from the grade of the first call.
		if (_dollprefabs == null)
		{
			_dollprefabs = new GameObject[dollID.Length];
			for (int i = 0; i < _dollprefabs.Length; i++)
			{
				_dollprefabs[i] = Resources.Load(Table_Doll.getInstance.pDic[dollID[i]].prefabPos) as GameObject;
			}
		}

		// Free spots are tracked per call only, so a later batch may reuse a spot. count must be
		// at most _dollPos.Length - 1, since index 0 is never chosen and each chosen spot is
		// marked used.
		bool[] usePos = new bool[_dollPos.Length];
		for (int i = 0; i < count; i++)
		{
			int pos = 0;
			do
			{
				pos = Random.Range(1, _dollPos.Length);
			} while (usePos[pos]);
			usePos[pos] = true;

			GameObject curDoll = _dollprefabs[Random.Range(0, dollID.Length)];
			GameObject doll =
				Instantiate(curDoll,
							_dollPos[pos].position,
							Quaternion.LookRotation(Random.insideUnitSphere),
							GameObject.Find("BG/Dolls").transform) as GameObject;

			// Prefab name plus the running index, such as "A_5" becoming "A_5_12"; ExitCheck reads
			// the second and third parts, so a prefab name needs exactly one underscore.
			doll.name = curDoll.name + "_" + MainSystem.dollCount;
			MainSystem.dollCount++;
		}
	}
	#endregion

	#region Ads

	void AdsStart()
	{
		// Opens the ad panel only when no result popup is flagged, the claw waits, coins are used
		// up, no ad is playing and no panel exists; switching to Ads keeps this from running
		// again.
		if (!_resultPopup && _controller.isState(ControlBtn.DownState.Wait) && MainSystem.account.craneCoin <= 0 && !Advertisement.isShowing && _AdsObj == null)
		{
			SoundManager.getInstance.PlayFx(18);
			_AdsObj = Instantiate(Resources.Load(INI.p_Ads)) as GameObject;
			_AdsObj.transform.Find("Images/AdsStart/bg").GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(200);
			_AdsObj.transform.Find("Images/AdsStart/Ads").GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(201);
			_AdsObj.transform.Find("Images/AdsEnd/bg_0").GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(202);
			_AdsObj.transform.Find("Images/AdsEnd/bg_1").GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(203);

			UIButton btn = _AdsObj.transform.Find("Images/AdsStart/Ads").GetComponentInChildren<UIButton>();
			btn.onClick = Utillity.getEvent(this, new string[] { "AdsBtn" }, null);
			btn = _AdsObj.transform.Find("Images/AdsStart/Return").GetComponentInChildren<UIButton>();
			btn.onClick = Utillity.getEvent(this, new string[] { "ReturnMain" }, null);	
			btn = _AdsObj.transform.Find("Images/AdsEnd/Enter").GetComponentInChildren<UIButton>();
			btn.onClick = Utillity.getEvent(this, new string[] { "AdsEnd" }, null);
			
			_AdsObj.transform.Find("Images/AdsEnd").gameObject.SetActive(false);
			UIEffect.getInstance.OpenScaling(_AdsObj.transform.Find("Images").gameObject, null);
			MainSystem.gameState = INI.GameState.Ads;
		}
	}

	/// <summary>
	/// Only a finished video refills coins to Default_CraneCoin, saves, swaps the panel to its end
	/// view and restarts the turn timer; any other result only logs.
	/// </summary>
	void AdsReward(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				MainSystem.account.craneCoin = INI.Default_CraneCoin;
				Utillity.SaveAccount();
				_AdsObj.transform.Find("Images/AdsEnd").gameObject.SetActive(true);
				_AdsObj.transform.Find("Images/AdsStart").gameObject.SetActive(false);

				_playSound = false;
				_curTime = 0;
				Debug.Log("AdsReward");
				break;
			default:
				Debug.Log("Failed");
				break;
		}
	}

	public void AdsBtn()
	{
		_adsTime = 0;
		StartCoroutine(CheckAds());
	}

	/// <summary>
	/// With no network, only a notice opens. Otherwise this re-runs itself about once a frame while
	/// the video is not ready, adding to _adsTime. Past Ads_Time a notice opens once, guarded by
	/// _isPopup, and the player is sent to the lobby.
	/// </summary>
	IEnumerator CheckAds()
	{
		Debug.Log("Advertisement.IsReady(rewardedVideo) : " + Advertisement.IsReady("rewardedVideo"));

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GameObject obj = Instantiate(Resources.Load(INI.p_OpenNotice)) as GameObject;
			obj.GetComponent<UIPanel>().depth = 40;
			UIEffect.getInstance.OpenScaling(obj.transform.Find("Images").gameObject, null);
			obj.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(205);
		}
		else
		{
			if (!Advertisement.isShowing)
			{
				
				if (Advertisement.IsReady("rewardedVideo"))
				{
					ShowOptions option = new ShowOptions();
					option.resultCallback = AdsReward;
					Advertisement.Show("rewardedVideo", option);
					SoundManager.getInstance.PlayFx(3);
				}
				else
				{
					if (_adsTime > INI.Ads_Time && !_isPopup)
					{
						_isPopup = true;
						StartCoroutine(AdsLimitEnd());
					}
					else
					{
						_adsTime += Time.deltaTime;
						yield return new WaitForSeconds(Time.deltaTime);
						StartCoroutine(CheckAds());
					}
				}
			}
		}
	}

	IEnumerator AdsLimitEnd()
	{
		GameObject obj = Instantiate(Resources.Load(INI.p_OpenNotice)) as GameObject;
		obj.GetComponent<UIPanel>().depth = 40;
		UIEffect.getInstance.OpenScaling(obj.transform.Find("Images").gameObject, null);
		obj.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(204);

		yield return new WaitForSeconds(3f);
		ReturnMain();
	}

	/// <summary>
	/// Clears _AdsObj so AdsStart can build a fresh panel later.
	/// </summary>
	public void AdsEnd()
	{
		UIEffect.getInstance.CloseScaling(_AdsObj.transform.Find("Images").gameObject, _AdsObj);
		_AdsObj = null;
		MainSystem.gameState = INI.GameState.GamePlaying;
		SoundManager.getInstance.PlayFx(8);
	}
	#endregion

	void MyUI()
	{
		// Remaining share of the turn: TimeLimit 10 and _curTime 4 give 0.6. Skills add their
		// price to _curTime, so they shorten the bar.
		float curtime = INI.TimeLimit - _curTime;
		_timeAttack.value = curtime / INI.TimeLimit;

		// The cast avoids integer division, so 3 of 10 gives 0.3 rather than 0.
		float goal = (float)MainSystem.account.stageDollCount[MainSystem.curStage] / Table_Stage.getInstance.pDic[MainSystem.curStage].openRequest;
		_goalUI.value = goal;
		_goalUI.GetComponentInChildren<UILabel>().text = MainSystem.account.stageDollCount[MainSystem.curStage] + "/" + Table_Stage.getInstance.pDic[MainSystem.curStage].openRequest;
	
		_coinUI.text = MainSystem.account.craneCoin.ToString();
	}

	/// <summary>
	/// Skills start only during play from Wait, and the button's object name selects the skill.
	/// </summary>
	public void SkillBtn(GameObject obj)
	{
		if (MainSystem.gameState == INI.GameState.GamePlaying)
		{
			if (_controller.isState(ControlBtn.DownState.Wait))
			{
				switch (obj.name)
				{
					case "Skill_Storm":
						_curTime+=INI.Windmill_Price;
						_controller.WindmillBtn();
						break;
					case "Skill_Move":
						_curTime+=INI.MoveSkill_Price;
						_controller.MoveSkillBtn(false);
						break;
					case "Skill_Move_hor":
						_curTime+=INI.MoveSkill_Price;
						_controller.MoveSkillBtn(true);
						break;
					default:
						break;
				}
			}
		}
	}

	public void ReturnMain()
	{
		SceneLoad.getInstance.Load(INI.s_LobbyScene, LoadSceneMode.Single);
	}

	public void CreatePopup(GameObject obj)
	{
		string popupPrefab = null;

		// Only "Option" and "Help" open a popup; any other name does nothing.
		switch (obj.name)
		{
			case "Option":
				popupPrefab = INI.p_Option;
				break;
			case "Help":
				popupPrefab = INI.p_Help;
				break;
			default:
				break;
		}

		if (popupPrefab != null)
		{
			BackBtn.getinstance.Open(Instantiate(Resources.Load(popupPrefab)) as GameObject, null);
		}
	}

	public void setMedal()
	{
		int openNum = MainSystem.account.curOpen;
		// Caps the medal index at the last stage: Stage_Count 5 and curOpen 7 give s_Medal + "4".
		if (openNum>=INI.Stage_Count)
		{
			openNum=INI.Stage_Count-1;
		}
		MainSystem.GameUIRoot.transform.Find("Etc/Medal").GetComponent<UISprite>().spriteName = INI.s_Medal + openNum;
	}
}
