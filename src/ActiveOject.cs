using UnityEngine;

/**
 * @brief /Resources/GamePrefabs/Game_Effect/UI_Active 함수와 같이 활성화 값을 애니메이션으로 조절하면
 * 불 함수 (OnActived)가 발생시킴.
 **/
public class ActiveOject : MonoBehaviour {
	public void OnAvtived(){
		
	}
}
