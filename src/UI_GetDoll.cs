using UnityEngine;
using System.Collections.Generic;

public class UI_GetDoll : MonoBehaviour {

	List<GameObject> _dollQueue; //!<[in] 창이 여러개 떳을경우 창주소.
	GameObject _prefab; //!<[in] 창 프리팹.
	UIGrid _myGrid; //!<[in] UI grid.
	int _num;

	void Awake()
	{
		_dollQueue = new List<GameObject>();
		_prefab = Resources.Load(INI.p_GetDoll) as GameObject;
		_myGrid = GetComponent<UIGrid>();
	}

	/**
	 * @brief 인형 획득시 인형 획득 창.
	 * @param[in] id 인형고유id.
	 * @return void.
	 **/
	public void GetDoll(int ID)
	{
		GameObject _obj = Instantiate(_prefab, transform) as GameObject;
		_obj.transform.localPosition = Vector3.zero;
		_obj.transform.localScale = Vector3.one;
		_obj.name = "GetDoll_" + _num++;

		_obj.GetComponentInChildren<UILabel>().text = "X1";

		UISprite _sprite = _obj.GetComponent<UISprite>();

		string imgName = INI.ImgName_Doll + (MainSystem.curStage + 1) + "_0" + ID % 100;

		_sprite.spriteName = imgName;

		_sprite.MakePixelPerfect();

		// tween 함수에 함수 추가
		string[] _tweenEnd = new string[]{"EndUI"};
		
		TweenAlpha _tween = _obj.GetComponent<TweenAlpha>();
		_tween.onFinished = Utillity.getEvent(this, _tweenEnd, _obj);

		_dollQueue.Add(_obj);

		_myGrid.Reposition();
	}

	public void EndUI(GameObject obj)
	{
		_dollQueue.Remove(obj);
		Destroy(obj);

		_myGrid.Reposition();
	}
}
