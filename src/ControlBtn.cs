/*
 * Drives a crane claw as a state machine that Manager_Game ticks through MyUpdate from its
 * FixedUpdate. In Wait, the held direction pad moves the claw, and DownBtn starts Down, then Up.
 * The CheckRay coroutine then switches to Return or Reset, and Reset spends one crane coin before
 * going back to Wait. Windmill and the move skill are started by Manager_Game.SkillBtn and share
 * _skillPos, _roundValue and _skillCount as a radian angle and a lap counter. CraneCol sits on the
 * claw bone and tells CheckRay whether a doll is still inside its trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlBtn : MonoBehaviour
{	private GameObject CraneObj;

	/// <summary>
	/// Guide lines that follow the claw: after every move the vertical one copies its x and the
	/// horizontal one its z.
	/// </summary>
	private GameObject _verLine;
	private GameObject _horLine;
	private Animator _craneAnim;

	private CraneCol _craneCol;

	private bool _isMoveSkill = false;
	private bool _isHor = false;
	private bool _isUpMove = false;

	public enum DownState
	{
		Wait,
		Windmill,
		Down,
		Up,
		Return,
		Reset
	}

	//Windmill
	private int _skillCount = 0;
	/// <summary>
	/// Angle in radians shared by both skills; one lap ends when it reaches 2π, which is 360 after
	/// Rad2Deg.
	/// </summary>
	private float _roundValue=0;
	private Vector3 _skillPos;

	//ControlDown
	private DownState _myState = DownState.Wait;
	private bool _moveLeft = false;
	private float _curTime = 0;
	/// <summary>
	/// Seconds the claw pauses at the bottom and at the top; Reset waits this minus 0.5.
	/// </summary>
	private float WaitTime = 1.5f;

	private UISprite[] _btns;

	//press
	private Vector3 _moveDir = Vector3.zero;
	private Color _pressColor = new Color(0.5f, 0.5f, 0.5f,1);
	private bool _isReset = false;
	private bool _isEnd = false;
	private bool _isPressed;
	/// <summary>
	/// Calls Manager_Game.Init here, so the manager, its UI lookups and the doll drop start while
	/// this controller wakes. The claw is placed at the corner (-Max_X, Max_Height, Max_Z), the
	/// same corner Return brings it back to.
	/// </summary>
	void Awake()
	{
		Manager_Game.getInstance.Init();
		Utillity.ScreenFade(false);
		CraneObj = GameObject.Find("Crane/Sphere");

		CraneObj.transform.position = new Vector3(-INI.Max_X, INI.Max_Height, INI.Max_Z);

		_verLine = CraneObj.transform.parent.transform.Find("Ver").gameObject;
		_horLine = CraneObj.transform.parent.transform.Find("Hor").gameObject;

		_verLine.transform.position = new Vector3(CraneObj.transform.position.x, _verLine.transform.position.y, _verLine.transform.position.z);
		_horLine.transform.position = new Vector3(_horLine.transform.position.x, _horLine.transform.position.y, CraneObj.transform.position.z);

		_craneAnim = CraneObj.transform.parent.GetComponentInChildren<Animator>();

		_craneCol = _craneAnim.transform.Find("Bone001").GetComponent<CraneCol>();

		// Collected once; MyUpdate whitens them all each tick, so only the direction MoveFunc
		// presses in that tick stays grey.
		_btns = GetComponentsInChildren<UISprite>();
	}

	public void MyUpdate()
	{
		for (int i = 0; i < _btns.Length; i++)
		{
			_btns[i].color = Color.white;
		}

		Vector3 newPos = Vector3.zero;
		switch (_myState)
		{
			case DownState.Wait:
				if (_isPressed)
					MoveFunc();
				break;
			case DownState.Windmill:
				// Walks the claw around a circle of radius Windmill_Range centred on the point
				// saved by WindmillBtn, lowered by Windmill_Down; at angle 0 the offset is (-1, 0,
				// 0) times the range, and at π/2 it points along +z.
				_roundValue += Time.deltaTime * INI.Windmill_Speed;

				Vector3 dir=new Vector3();
				dir.x=-Mathf.Cos(_roundValue);
				dir.z=Mathf.Sin(_roundValue);
				dir.y = 0;

				newPos = _skillPos + dir * INI.Windmill_Range;
				newPos.y = INI.Max_Height - INI.Windmill_Down;
				CraneObj.transform.position = positionLimit(newPos);

				// After 2π one lap is done; after Windmill_Count laps the claw snaps back to the
				// saved point and returns to Wait.
				if (Mathf.Rad2Deg * _roundValue >= 360)
				{
					_roundValue = 0;

					if (++_skillCount >= INI.Windmill_Count)
					{
						_skillCount = 0;

						CraneObj.transform.position = _skillPos;
						_myState = DownState.Wait;
					}
				}
				break;
			case DownState.Down:		
				CraneObj.transform.Translate(Vector3.down * INI.Max_Speed * Time.deltaTime);

				// Once past Min_Height the claw is clamped there, the animator bool is cleared,
				// and the timer runs until WaitTime passes before it rises.
				if (CraneObj.transform.position.y < INI.Min_Height)
				{
					Vector3 curPos = CraneObj.transform.position;
					curPos.y = INI.Min_Height;
					CraneObj.transform.position = curPos;
					_craneAnim.SetBool(INI.s_CraneAnim, false);
					_curTime += Time.deltaTime;
					if (_curTime > WaitTime)
					{
						_curTime = 0;
						_myState = DownState.Up;
					}
				}
				break;
			case DownState.Up:
				CraneObj.transform.Translate(Vector3.up * INI.Max_Speed * Time.deltaTime);

				if (CraneObj.transform.position.y >= INI.Max_Height)
				{
					Vector3 curPos = CraneObj.transform.position;
					curPos.y = INI.Max_Height;
					CraneObj.transform.position = curPos;
					
					_curTime += Time.deltaTime;
					if (_curTime > WaitTime)
					{
						// StartCoroutine runs CheckRay up to its first yield at once, and that
						// sets the state to Return or Reset, so this branch starts it only once.
						_curTime = 0;
						StartCoroutine(CheckRay());
					}
				}
				break;
			case DownState.Return:
				
				// Return goes along -x to -Max_X first, then along +z to Max_Z; reaching that
				// corner ends the try with _isEnd set, so CheckRay opens no popup.
				if (!_moveLeft)
				{
					CraneObj.transform.Translate(Vector3.left * INI.Max_Speed * Time.deltaTime);
					if (CraneObj.transform.position.x < -INI.Max_X)
					{
						Vector3 curPos = CraneObj.transform.position;
						curPos.x = -INI.Max_X;
						CraneObj.transform.position = curPos;
						_moveLeft = true;
					}
				}
				else
				{
					CraneObj.transform.Translate(Vector3.forward * INI.Max_Speed * Time.deltaTime);
					if (CraneObj.transform.position.z > INI.Max_Z)
					{
						Vector3 curPos = CraneObj.transform.position;
						curPos.z = INI.Max_Z;
						CraneObj.transform.position = curPos;
						_myState = DownState.Reset;
						_craneAnim.SetBool(INI.s_CraneAnim,true);
						UI_Result._isContinuity = false;
						_isEnd = true;
					}
				}
				break;
			case DownState.Reset:
				// The first Reset tick sets the animator bool, spends one coin and saves the
				// account; later ticks wait WaitTime - 0.5 (1.0 s with 1.5) before going to Wait.
				if (_isReset)
				{
					_curTime += Time.deltaTime;

					if (_curTime > WaitTime-0.5f)
					{
						_isReset = false;
						_curTime = 0;
						_myState = DownState.Wait;
					}
				}
				else
				{
					_isReset = true;
					_craneAnim.SetBool(INI.s_CraneAnim, true);
					MainSystem.account.craneCoin--;
					Utillity.SaveAccount();
				}
				break;
			default:
				break;
		}

		// The move skill runs beside any state, so a drop started by DownBtn during the skill
		// keeps swinging while it descends.
		if (_isMoveSkill)
		{
			// Swings along x when _isHor, else along z, as the sine of the angle times
			// MoveSkill_Range around _skillPos, keeping the current height; at π/2 the claw is a
			// full range away from its start.
			_roundValue += Time.deltaTime * INI.MoveSkill_Speed;
			newPos = Vector3.zero;
			if (_isHor)
				newPos.x = Mathf.Sin(_roundValue);
			else
				newPos.z = Mathf.Sin(_roundValue);
			
			newPos = _skillPos + newPos * INI.MoveSkill_Range;
			newPos.y = CraneObj.transform.position.y;

			CraneObj.transform.position = positionLimit(newPos);

			// The sound plays at the half-lap mark (past 180 degrees) and again at every full lap.
			if (_isUpMove)
			{
				if (Mathf.Rad2Deg * _roundValue > 180)
				{
					_isUpMove = false;
					SoundManager.getInstance.PlayFx(10);
				}
			}

			if (Mathf.Rad2Deg * _roundValue >= 360)
			{
				_roundValue = 0;

				if (++_skillCount >= INI.MoveSkill_Count)
				{
					_skillCount = 0;
					_isMoveSkill= false;

					// Snapping back to the start is skipped while a drop is under way, so the claw
					// is not pulled out of its descent or climb.
					if (_myState != DownState.Down && _myState != DownState.Up)
					{
						CraneObj.transform.position = _skillPos;
						_myState = DownState.Wait;
					}
				}
				_isUpMove = true;
				SoundManager.getInstance.PlayFx(10);
			}
		}
		
		_verLine.transform.position = new Vector3(CraneObj.transform.position.x, _verLine.transform.position.y, _verLine.transform.position.z);
		_horLine.transform.position = new Vector3(_horLine.transform.position.x, _horLine.transform.position.y, CraneObj.transform.position.z);
	}

	/// <summary>
	/// A press only counts in Wait with no move skill running; any release, or a press in another
	/// state, clears the flag.
	/// </summary>
	void OnPress(bool isDown)
	{
		if (isDown && _myState == DownState.Wait && !_isMoveSkill)
		{
			_isPressed = true;
		}
		else
		{
			_isPressed = false;
		}
	}

	void OnDragOut()
	{
			Debug.Log("OnDragOut");
			_isPressed = false;
	}

	#region BtnFunc

	/// <summary>
	/// Starts a drop only during play, from Wait or while the move skill runs, and only with at
	/// least one coin; the coin itself is spent later in Reset. Manager_Game also calls this when
	/// the turn timer runs out.
	/// </summary>
	public void DownBtn()
	{
		if (MainSystem.gameState == INI.GameState.GamePlaying)
		{
			if (_myState == DownState.Wait||_isMoveSkill)
			{
				if (MainSystem.account.craneCoin > 0)
				{
					_curTime = 0;
		
					_isPressed = false;

					_moveLeft = false;
					_isEnd=false;

					_myState = DownState.Down;

					SoundManager.getInstance.PlayFx(17);
				}
			}
		}
	}

	public void WindmillBtn()
	{

		Debug.Log("Windmill");
		_skillPos = CraneObj.transform.position;
		_myState = DownState.Windmill;
		SoundManager.getInstance.PlayFx(1);
	}

	public void MoveSkillBtn(bool isHor)
	{
		Debug.Log("MoveSkill");
		_skillPos = CraneObj.transform.position;
		_isMoveSkill = true;
		_isHor = isHor;
		Vector3 curPos = CraneObj.transform.position;
		curPos.y -= INI.MoveSkill_Y;
		CraneObj.transform.position = curPos;
		SoundManager.getInstance.PlayFx(10);

		_isUpMove = true;
	}

	#endregion

	#region Move
	void MoveFunc()
	{
		Vector3 touchPos = Input.mousePosition;
		Vector3 btnPos = MainSystem.GameUIRoot.GetComponentInChildren<Camera>().WorldToScreenPoint(this.transform.position);

		// atan2 of button minus touch points from the touch to the button, and adding 180 turns it
		// to point from the button to the touch, in 0..360. A touch straight above the button
		// gives atan2(negative, 0) = -90, then 90, which picks forward.
		float angle = Mathf.Atan2((btnPos.y - touchPos.y), (btnPos.x - touchPos.x)) * Mathf.Rad2Deg;

		angle += 180;

		// The four 90-degree sectors around 0, 90, 180 and 270 map to right, forward, left and
		// back; an angle exactly on a border matches none and keeps the direction from the
		// previous tick.
		if ((0 < angle && angle < 45) || (315 < angle && angle < 360))
		{
			_moveDir = Vector3.right;

			this.transform.Find("right").GetComponent<UISprite>().color = _pressColor;
		}
		if (45 < angle && angle < 135)
		{
			_moveDir =  Vector3.forward;
			this.transform.Find("up").GetComponent<UISprite>().color = _pressColor;
		}
		if (135 < angle && angle < 225)
		{
			_moveDir = Vector3.left;
			this.transform.Find("left").GetComponent<UISprite>().color = _pressColor;
		}
		if (225 < angle && angle < 315)
		{
			_moveDir = Vector3.back;
			this.transform.Find("down").GetComponent<UISprite>().color = _pressColor;
		}

			CraneObj.transform.Translate(_moveDir * INI.Max_Speed * Time.deltaTime);
		

		CraneObj.transform.position = positionLimit(CraneObj.transform.position);
	}
	#endregion

	/// <summary>
	/// Clamps x into [-Max_X, Max_X] and z into [-Max_Z, Max_Z], leaving y alone; with Max_X 3, x =
	/// -4.2 becomes -3.
	/// </summary>
	private Vector3 positionLimit(Vector3 curPos)
	{
		Vector3 limitPos = curPos;

		if (Mathf.Abs(limitPos.x) > INI.Max_X)
		{
			if (limitPos.x < 0)
			{
				limitPos.x = -INI.Max_X;
			}
			else
			{
				limitPos.x = INI.Max_X;
			}
		}

		if (Mathf.Abs(limitPos.z) > INI.Max_Z)
		{
			if (limitPos.z < 0)
			{
				limitPos.z = -INI.Max_Z;
			}
			else
			{
				limitPos.z = INI.Max_Z;
			}
		}

		return limitPos;
	}

	/// <summary>
	/// Checks the claw once right after the climb, then about every frame during Return; isFirst
	/// marks the check made straight from Up. If no doll is in the claw, the state becomes Reset
	/// and a failed result opens, with the second argument false for the check from Up and true for
	/// one made later in Return. When Return itself reached the corner, _isEnd is set and no popup
	/// opens.
	/// </summary>
	IEnumerator CheckRay()
	{
		bool isFirst = false;
		if (_myState != DownState.Reset)
		{
			if (_myState == DownState.Up)
				isFirst = true;

			_myState = DownState.Return;
		}

		if (!_craneCol.isEnter())
		{
			_myState = DownState.Reset;
			Debug.Log("LostDoll");
		}

		if (_myState == DownState.Return)
		{
			yield return new WaitForSeconds(Time.deltaTime);
			StartCoroutine(CheckRay());
		}
		else
		{
			StopCoroutine(CheckRay());

			if (!_isEnd)
			{
				if (isFirst)
				{
					(Instantiate(Resources.Load(INI.p_ResultUI)) as GameObject).GetComponent<UI_Result>().Result(false,false);
				}
				else
				{
					(Instantiate(Resources.Load(INI.p_ResultUI)) as GameObject).GetComponent<UI_Result>().Result(false,true);
				}
				Manager_Game.getInstance._resultPopup = true;
			}
		}
	}

	public bool isState(DownState state)
	{
		return _myState == state;
	}	
}

/// <summary>
/// Keeps a flag set while a collider on the doll layer stays in this trigger and cleared when one
/// leaves; CheckRay reads it through isEnter.
/// </summary>
public class CraneCol : MonoBehaviour
{
	private bool _isTrigger = false;

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer(INI.s_DollLayer))
		{
			_isTrigger = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer(INI.s_DollLayer))
		{
			_isTrigger = false;
		}
	}

	public bool isEnter()
	{
		return _isTrigger;
	}
}
