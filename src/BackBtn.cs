using UnityEngine;
using System.Collections.Generic;

public class BackBtn : MonoBehaviour, IUIBasic {

	GameObject _Images; //!<[in] 창 프리팹.
	static List<GameObject> _myStack; //!<[in] 창 고유주소 스택.
	static Dictionary<GameObject, GameObject> _myDic; //!<[in] 창 고유주소와 닫힐 오브젝트 주소.

	/**
	 * @brief 싱글톤 인스턴스.
	 **/
	private static BackBtn instance = null;
	public static BackBtn getinstance
	{
		get
		{
			if(instance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "BackBtn";

				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<BackBtn>();
			}
			return instance;
		}
	}

	/**
	 * @brief 백버튼 멀티스택 초기화, 프리팹 생성.
	 * @return void.
	 **/
	public void Init()
	{
		_myStack = new List<GameObject>();
		_myDic = new Dictionary<GameObject, GameObject>();

		if(_Images == null)
		{
			_Images = Instantiate(Resources.Load(INI.p_BackBtn), instance.transform) as GameObject;
		}

		UIButton exit = _Images.transform.Find("Images/Exit").GetComponent<UIButton>();
		exit.onClick = Utillity.getEvent(this, new string[]{"Close"}, null);

		_Images.SetActive(false);
	}

	/**
	 * @brief 인풋 esc키 관리.
	 **/
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
		}
	}

	/**
	 * @brief 백버튼 스택 삭제.
	 * @return void.
	 **/
	public void Clear()
	{
		_myStack.Clear();
		_myDic.Clear();
	}

	/**
	 * @brief 버튼스택 추가(UI창이 올라갈때 실행).
	 * @param[in] uiStack 창 고유주소.
	 * @param[in] msgObj 창 메세지주소.
	 * @return void.
	 **/
	public void Open(GameObject uiStack, GameObject msgObj = null)
	{
		if(msgObj == null) {
			msgObj = uiStack;
		}

		_myStack.Add(uiStack);
		_myDic.Add(uiStack, msgObj);
	}

	/**
	 * @brief 백버튼 클릭시 실행.
	 * @return void.
	 **/
	public void Close()
	{
		if(_myStack.Count != 0)
		{
			// 최순위 창이 있을경우
			GameObject _uiStack = _myStack[_myStack.Count - 1];
			GameObject _msgStack = _myDic[_uiStack];

			CloseUI(_uiStack);
			_msgStack.GetComponent<IUIBasic>().Close();
		}
		else if(_Images != null && _Images.activeSelf)
		{
			// 백버튼 창이 있을경우
			UIEffect.getInstance.CloseScaling(_Images.transform.Find("Images").gameObject, _Images);

			MainSystem.isPause = false;
			SoundManager.getInstance.PlayFx(5);
			MainSystem.gameState = INI.GameState.GamePlaying;
		}
		else
		{
			// 백버튼 창이 없을경우
			MainSystem.gameState = INI.GameState.Pause;

			if(_Images == null)
			{
				_Images = Instantiate(Resources.Load(INI.p_BackBtn), instance.transform) as GameObject;
			}

			_Images.SetActive(true);
			UIEffect.getInstance.OpenScaling(_Images.transform.Find("Images").gameObject);

			MainSystem.isPause = true;
			UIButton openButton = _Images.transform.Find("Images/Enter").GetComponent<UIButton>();
			if(MainSystem.curScene != INI.s_GameScene)
			{
				_Images.transform.Find("Images/window/Label").GetComponent<UILabel>().text = Table_UI.getInstance.Text(301);
				openButton.onClick = Utillity.getEvent(this, new string[]{"ExitGame"}, null);
			}
			else
			{
				_Images.transform.Find("Images/window/Label").GetComponent<UILabel>().text = Table_UI.getInstance.Text(300);
				openButton.onClick = Utillity.getEvent(this, new string[]{"ReturnLobby"}, null);
			}

			UIButton exitButton = _Images.transform.Find("Images/Exit").GetComponent<UIButton>();
			exitButton.onClick = Utillity.getEvent(this, new string[]{"Close"}, null);

			SoundManager.getInstance.PlayFx(5);
		}
	}

	/**
	 * @brief 스택에서 창 제거.
	 * @param[in] key 창 주소.
	 * @return void.
	 **/
	public void CloseUI(GameObject key)
	{
		_myStack.Remove(key);
		_myDic.Remove(key);
	}

	/**
	 * @brief 게임종료.
	 * @return void.
	 **/
	public void ExitGame()
	{
		SoundManager.getInstance.PlayFx(4);
		Debug.Log("ExitGame");
		Application.Quit();
	}

	/**
	 * @brief 로비 이동
	 * @return void.
	 **/
	public void ReturnLobby()
	{
		SoundManager.getInstance.PlayFx(4);
		_Images.SetActive(false);
		SceneLoad.getInstance.Load(INI.s_LobbyScene, UnityEngine.SceneManagement.LoadSceneMode.Single);
	}
}
