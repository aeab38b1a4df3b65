using UnityEngine;

public class UI_Result : MonoBehaviour {
	/**
	 * @brief 결과창.
	 * @param[in] isSuccess 게임성공여부.
	 * @param[in] isMidway 중간성공여부. 버튼 눌렀을때는 아직 게임이 끝난 상태가 아니기 때문에
	 * 버튼 눌렀을때만 true로 해줌.
	 * @return void.
	 **/

	public static bool _isContinuity = false;
	//!<[in] 실패 후 한번더 했을때 연승 가능 변수.

	public void Result(bool isSuccess, bool isMidway)
	{
		UISprite _sprite = GetComponentInChildren<UISprite>();

		if(isSuccess)
		{
			_sprite.spriteName = Table_UI.getInstance.Text(400);
			_isContinuity = false;

			SoundManager.getInstance.PlayFx(11);
		}
		else
		{
			if(_isContinuity == false)
			{
				_isContinuity = true;

				if(isMidway)
				{
					_sprite.spriteName = Table_UI.getInstance.Text(402);
				}
				else
				{
					_sprite.spriteName = Table_UI.getInstance.Text(401);
				}

				SoundManager.getInstance.PlayFx(12);
			}
			else
			{
				_sprite.spriteName = Table_UI.getInstance.Text(403);

				SoundManager.getInstance.PlayFx(13);
			}
		}
	}

	/**
	 * @brief 결과창이 사라진후 처리.
	 **/
	public void EndTween()
	{
		if(MainSystem.stageOpen && !MainSystem.openNotice)
		{
			MainSystem.openNotice = true;

			GameObject popup = Instantiate(Resources.Load(INI.p_OpenNotice)) as GameObject;
			UIEffect.getInstance.OpenScaling(popup.transform.Find("Images").gameObject, null);
			popup.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(600 + MainSystem.curStage);

			SoundManager.getInstance.PlayFx(14);
		}

		Manager_Game.getInstance._resultPopup = false;
		Destroy(gameObject);
	}
}
