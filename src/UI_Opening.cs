/*
 * Init must run first to store the callback; Skip or EndOpening then hands this GameObject to it.
 */
using UnityEngine;
using System;

public class UI_Opening : MonoBehaviour {

	Action<GameObject> callBackEvent;

	public void Init(Action<GameObject> _action){
		callBackEvent = _action;

		UIButton _btn = gameObject.transform.FindChild("Panel/Skip").GetComponent<UIButton>();
		_btn.onClick.Clear();

		_btn.onClick = Utillity.getEvent(this, new string[]{"Skip"}, _btn.gameObject);
	}

	public void Skip(GameObject _btn){
		UIButton _button = _btn.GetComponent<UIButton>();
		// Clearing the handlers stops a second click from ending the opening twice.
		_button.onClick.Clear();

		Debug.Log("Skip Sound");
		SoundManager.getInstance.PlayFx(2);
		EndOpening();
	}

	public void EndOpening(){
		callBackEvent(gameObject);
	}
}
