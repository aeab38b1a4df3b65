/*
 * Plays a short delayed show or hide on its object. ActiveOn or ActiveOff arms a countdown of
 * delayTime. When Update brings it to zero, it runs any TweenPosition and TweenScale forward for
 * on or backward for off, enables Sequence_Animated if present, and toggles the UITexture.
 */
using UnityEngine;

/**
 * @brief /Resources/GamePrefabs/Game_Effect/UI_Close 함수와 같이 Deactive로 변경하여 있을때
 * 오브젝트가 발동하게 됨. (해당 함수에서 불 함수 없음)
 **/
public class ObjectActived : MonoBehaviour {
	bool isActive;
	bool isPlay;
	float waitTime;
	public float delayTime = 0.01f;

	public void Start(){
		
	}

	public void ActiveOn(){
		isPlay = true;
		isActive = true;
		waitTime = delayTime;
	}
	public void ActiveOff(){
		isPlay = true;
		isActive = false;
		waitTime = delayTime;
	}

	void Update(){
		if(!isPlay) {
			return;
		}

		if(waitTime > 0){
			waitTime -= Time.deltaTime;

			// This fires once per arm, because waitTime stays at or below zero until the next
			// ActiveOn or ActiveOff call.
			if(waitTime <= 0){
				TweenPosition _position = gameObject.GetComponent<TweenPosition>();
				if(_position != null){
					_position.enabled = true;
					_position.Play(isActive);
				}
				TweenScale _scale = gameObject.GetComponent<TweenScale>();
				if(_scale != null){
					_scale.enabled = true;
					_scale.Play(isActive);
				}
				Sequence_Animated _sequence = gameObject.GetComponent<Sequence_Animated>();
				if(_sequence != null){
					_sequence.enabled = true;
				}

				gameObject.GetComponent<UITexture>().enabled = isActive;
			}
		}
	}

	public void ObecjtActiveOn(){
		gameObject.SetActive(true);
	}
	public void ObecjtActiveOff(){
		gameObject.SetActive(false);
	}
}
