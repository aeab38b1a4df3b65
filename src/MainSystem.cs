/*
 * Process-wide static state kept across scenes: the loaded account, pause and game state, language
 * index, sound toggles, stage-unlock flags, current scene and stage, and shared UI objects.
 */
using UnityEngine;

public static class MainSystem {

    public static cAccount account;

    public static bool isPause = false;
    public static INI.GameState gameState = INI.GameState.Wait;
    /// <summary>
    /// Index into each Table_UI row in INI.Language order, so 0 selects KR.
    /// </summary>
    public static int myLanguage = 0;
    public static bool bgmOn = true;
    public static bool fxOn = true;

    public static bool stageOpen = false;
    public static bool openNotice = false;

    public static string curScene;
    public static int curStage;

    public static UIRoot GameUIRoot;
    public static GameObject objFade;

    public static int dollCount = 0;
}
