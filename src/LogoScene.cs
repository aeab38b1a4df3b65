/*
 * Boot scene coroutine. It loads the UI, doll and stage tables and the saved account and options,
 * waits two seconds, then fades for one second. After that it loads the opening scene and starts
 * background music.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour {
    IEnumerator Start()
    {
        if (!INI.IsDebug)
        {
            GameObject.Find("Test").SetActive(false);
        }
        Table_UI.getInstance.Load();

        Table_Doll.getInstance.Load();
        Table_Stage.getInstance.Load();

        Utillity.LoadAccount();
        Utillity.LoadOption();
        BackBtn.getinstance.Init();

        yield return new WaitForSeconds(2);
        Utillity.ScreenFade(true);
        yield return new WaitForSeconds(1);

        SceneLoad.getInstance.Load(INI.s_OpeningScene, LoadSceneMode.Single);
        SoundManager.getInstance.PlayBGM(0);
    }
}
