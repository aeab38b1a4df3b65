/*
 * Shared pop-in and pop-out scaling for windows: OpenScaling grows an object from zero along a
 * curve that overshoots to 1.2 before settling at 1, and CloseScaling replays that tween backward,
 * so the object needs a TweenScale already.
 */
using UnityEngine;

public class UIEffect
{
	static UIEffect instance;
	
	AnimationCurve openCurve = new AnimationCurve 
	(
		new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), 
		new Keyframe(0.7f, 1.2f, 1f, 1f),
		new Keyframe(1.0f, 1.0f, 1f, 0f)
	 );

	public static UIEffect getInstance
	{
		get
		{
			if(instance == null)
			{
				instance = new UIEffect();
			}
			return instance;
		}
	}

	public void OpenScaling(GameObject obj, MonoBehaviour messageObj = null)
	{
		obj.transform.localScale = Vector3.zero;

		TweenScale _ts = TweenScale.Begin(obj, 0.3f, Vector3.one);
		_ts.duration = 0.3f;
		_ts.delay = 0.1f;
		_ts.ignoreTimeScale = false;

		_ts.animationCurve = openCurve;
		if(messageObj != null)
		{
			_ts.onFinished = Utillity.getEvent(messageObj, new string[]{"EndOpen"}, null);
		}
	}

	public void CloseScaling(GameObject uiObj, GameObject removeObj = null)
	{
		TweenScale _ts = uiObj.GetComponent<TweenScale>();
		_ts.PlayReverse();

		if(removeObj != null)
		{
			// The 0.4 seconds equals the open tween's 0.3 second duration plus its 0.1 second
			// delay.
			GameObject.Destroy(removeObj, 0.4f);
		}
	}
}
