/*
 * Fades in and spawns the opening cutscene, passing CutsceneEnd as its completion callback.
 * CutsceneEnd starts a coroutine that fades out for one second and then loads the lobby scene.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class OpeningScene : MonoBehaviour {

	void Start () {
		// 시작할때 페이드인
		Utillity.ScreenFade(false);

        GameObject tempCutscene = Instantiate(Resources.Load(INI.p_Opening)) as GameObject;
        tempCutscene.name = "Opening";
        tempCutscene.GetComponent<UI_Opening>().Init(CutsceneEnd);
    }

    public void CutsceneEnd(GameObject obj)
    {
        Debug.Log("CutsceneEnd");
        StartCoroutine(EndCoroutine(obj));
    }

    IEnumerator EndCoroutine(GameObject obj)
    {
        Utillity.ScreenFade(true);
        yield return new WaitForSeconds(1);

        SceneLoad.getInstance.Load(INI.s_LobbyScene, LoadSceneMode.Single);
    }
}
