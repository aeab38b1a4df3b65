using UnityEngine;
using System.Collections.Generic;

/**
 * @brief 텍스쳐 이미지 값을 바꿔 애니메이션 하는것 처럼 보여줌. 참고: /GamePrefabs/Gameobjects/Objects/Item
 * @param[in] List<Texture> texList 사용할 텍스쳐리스트.
 * @param[in] bool isLoop 반복여부.
 * @param[in] float totalTime 애니메이션 총시간.
 **/
public class Sequence_Animated : MonoBehaviour {
	public List<Texture> texList;

	public bool isLoop;
	public float totalTime;

	int count = 0;
	float times = 0;

	void Start () {
		ChangeSequence();
	}

	void Update () {
		if(texList == null) {
			return;
		}

		if(times > 0){
			times -= Time.deltaTime;

			if(times <= 0){
				count++;
				if(isLoop){
					if(texList.Count <= count){
						count = 0;
					}
				}else{
					if(texList.Count <= count){
						return;
					}
				}
				
				ChangeSequence();
			}
		}
	}

	void ChangeSequence(){
		UITexture _texture = GetComponent<UITexture>();
		_texture.mainTexture = texList[count];
		times = totalTime / texList.Count;
		Debug.Log(times);
	}
}
