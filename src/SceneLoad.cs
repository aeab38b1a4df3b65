using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoad : MonoBehaviour {

	string _prevScene; //!<[in] 이전 씬 이름.

	string _curScene; //!<[in] 현재 씬 이름.
	LoadSceneMode _curSceneMode; //!<[in] 현재 씬 로드방법.

	string _nextScene;
	LoadSceneMode _nextSceneMode;

	bool _isLoading;
	//!<[in] 로드중인지 판단.

	/**
	 * @brief 싱글톤 인스턴스.
	 **/
	private static SceneLoad instance = null;
	public static SceneLoad getInstance
	{
		get
		{
			if(instance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "Manager_SceneLoad";
				instance = obj.AddComponent<SceneLoad>();
				DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}

	/**
	 * @brief 화면 로딩함수.
	 * @param[in] sceneName 로드할 씬 이름.
	 * @param[in] sceneMode 로드씬 방법(새로 화면 로드 : Single).
	 * @return void.
	 **/
	public void Load(string sceneName, LoadSceneMode sceneMode)
	{
		_prevScene = _curScene;

		_curScene = sceneName;
		_curSceneMode = sceneMode;

		StartCoroutine("LoadingScene");
	}

	public void NextScene(string sceneName, LoadSceneMode sceneMode)
	{
		_nextScene = sceneName;
		_nextSceneMode = sceneMode;
	}

	/**
	 * @brief 현재 씬, 씬 방법을 이용해서 화면 로드.
	 * @return 로드 화면.
	 **/
	IEnumerator LoadingScene()
	{
		_isLoading = true;

		Utillity.ScreenFade(true);
		yield return new WaitForSeconds(2);

		AsyncOperation async = SceneManager.LoadSceneAsync(_curScene, _curSceneMode);


		while(!async.isDone)
		{
			yield return true;
		}

		if(async.isDone)
		{
			Debug.Log(_curScene + " loading is done");

			if(_nextScene != null)
			{
				Debug.Log(_nextScene + " is nextscene");

				_prevScene = _curScene;

				_curScene = _nextScene;
				_curSceneMode = _nextSceneMode;

				_nextScene = null;
				StartCoroutine("LoadingScene");
				yield break;
			}

			_isLoading = false;

			if(_curScene == INI.s_LobbyScene && _prevScene == INI.s_GameScene) {
				GameObject.Find("LobbyManager").GetComponent<LobbyScene>().StartBtn();
			}

			MainSystem.curScene = _curScene;
			BackBtn.getinstance.Clear();
			if(_prevScene == INI.s_GameScene)
			{
				SoundManager.getInstance.PlayBGM(0);
			}
			else if(_curScene == INI.s_GameScene)
			{
				if(MainSystem.curStage % 8 > 3)
				{
					SoundManager.getInstance.PlayBGM(20);
				}
				else
				{
					SoundManager.getInstance.PlayBGM(15);
				}
			}
		}

		yield return async;
	}

	/**
	 * @brief 로딩중인지 판단.
	 * @return 로드 화면.
	 **/
	public bool isLoading()
	{
		Debug.Log("IsLoading : " + _isLoading);
		return _isLoading;
	}
}
