/*
 * Static settings shared by the whole game: language and game-state enums, save file names, scene
 * names, option keys, layer names, resource paths, and tuning numbers for the crane, skills, time
 * limit, room camera, grid, image scales and ads. The const members are fixed at compile time,
 * while the static fields can be changed at runtime.
 */
using UnityEngine;

public static class INI {

    // 상태 정보 데이터
    public enum Language
    {
        /// <summary>
        /// Member order matters: Table_UI reads one column per member in this order and
        /// MainSystem.myLanguage indexes into it, so KR is 0; adding a member changes how many
        /// columns each table row needs.
        /// </summary>
        KR,
        EN,
        JP,
        CN,
        CN_B,
        FR,
        IT,
        TR,
        DE,
        ES
    }

    /// <summary>
    /// MainSystem.gameState starts at Wait.
    /// </summary>
    public enum GameState
    {
        Wait,
        GamePlaying,
        Ads,
        Pause
    }

    // FILE LIST
    public const string s_AccountSave = "AccountFile.csv";
    /// <summary>
    /// Utillity writes these under Application.persistentDataPath; the account and doll files hold
    /// progress, SaveFile holds the options.
    /// </summary>
    public const string s_SaveFile = "SaveFile.csv";
    public const string s_DollFile = "DollFile.csv";

    // GAME SCENE LIST
    public const string s_LogoScene = "00.LogoScene";
    public const string s_OpeningScene = "01.OpeningScene";
    public const string s_LobbyScene = "02.LobbyScene";
    public const string s_GameScene = "03.GameScene";

    // OTHER
    public const string s_Language = "Option_Language";
    /// <summary>
    /// Option keys are the first cell of each row in the option file; LoadOption looks each one up,
    /// so a key absent from an existing file makes loading throw.
    /// </summary>
    public const string s_BGM = "Option_BGM";
    public const string s_BGMValue = "Option_BGMValue";
    public const string s_Fx = "Option_Fx";
    public const string s_FxValue = "Option_FxValue";
    public const string s_Medal = "UI_ICON_LV_";
    public const string s_DollLayer = "Doll";
    public const string s_DollEtcLayer = "Doll_Etc";
    /// <summary>
    /// LoadAccount walks stages 0 to Stage_Count-1, so this must be set before it runs; with 0 no
    /// stage data is built.
    /// </summary>
    public static int Stage_Count = 0;
    /// <summary>
    /// When true, LoadAccount unlocks every stage by setting curOpen to Stage_Count-1.
    /// </summary>
    public static bool IsDebug = false;

    //PREFAB LIST
    public const string p_BackBtn = "GamePrefabs/UI/Common/BackBtn";
    /// <summary>
    /// Paths in the same form as the UI_Fade path that Utillity.ScreenFade passes to
    /// Resources.Load.
    /// </summary>
    public const string p_Option = "GamePrefabs/UI/Common/OptionPopup";
    public const string p_Language = "GamePrefabs/UI/Common/LanguagePopup";
    public const string p_Creator = "GamePrefabs/UI/Common/CreatorPopup";
    public const string p_StageSelect = "GamePrefabs/UI/Lobby/StageSelect";
    public const string p_StageTab = "GamePrefabs/UI/Lobby/StageTab";
    public const string p_InfoUI = "GamePrefabs/UI/Lobby/InfoPopup";
    public const string p_DollInfo = "GamePrefabs/UI/Lobby/DollInfo";
    public const string p_Stage_Btn = "GamePrefabs/UI/Lobby/Stage_Btn";
    public const string p_roomCam = "GamePrefabs/UI/Lobby/RoomCamera";
    public const string p_roomFrame = "GamePrefabs/UI/Lobby/RoomFrame";
    public const string p_roomDoll = "GamePrefabs/UI/Lobby/RoomDoll";
    public const string p_present = "GamePrefabs/UI/Lobby/PresentPopup";
    public const string p_clearPopup = "GamePrefabs/UI/Lobby/ClearPopup";
    public const string p_Ads = "GamePrefabs/UI/Game/AdsPopup";
    public const string p_ResultUI = "GamePrefabs/UI/Game/ResultPopup";
    public const string p_GetDoll = "GamePrefabs/UI/Game/GetDoll";
    public const string p_Help = "GamePrefabs/UI/Game/TipPopup";
    public const string p_OpenNotice = "GamePrefabs/UI/Game/OpenNoticePopup";
    public const string p_Opening = "GamePrefabs/UI/Game/Opening";

    // TEXTURE LIST
    public const string t_Crane = "MapModels/Textures";
    
    // MATERIAL LIST
    public const string m_Crane = "MapModels/Materials/Crane_01_D";
    
    //CRANE INITIALIZE
    public static float Max_Speed = 2.5f;
    public static float Max_X = 3.8f;
    public static float Max_Z = 3.4f;
    public static float Max_Dis = 70;
    public static float Max_Height = 15f;
    public static float Min_Height = 11;

    public static string s_CraneAnim = "isOpen";
    public static float Windmill_Range = 1.5f;
    public static float Windmill_Speed = 10;
    public static float Windmill_Down = 2;
    public static int Windmill_Count = 3;
    public static float Windmill_Price = 2;

    public static float MoveSkill_Range = 3f;
    public static float MoveSkill_Speed = 8f;
    public static int MoveSkill_Count = 3;
    public static float MoveSkill_Price = 2;
    public static float MoveSkill_Y = 1.3f;

    public static float GrapDistance = 2.6f;
    /// <summary>
    /// Coin count given to a newly created account.
    /// </summary>
    public static int Default_CraneCoin = 20;

    public static float TimeLimit = 20;
    public static int Doll_Count = 5;

    //Scale
    public static float WindowRatio = (16.0f / 9.0f);

    //Room Camera
    public static float RoomCam_Speed = 0.01f;
    public static float RoomCam_Max = 0.2f;

    //Room Grid Size
    public static float RoomGrid_Width = 120;
    public static float RoomGrid_Height = 100;

    // Image Size
    public static float Size_Big = 1.2f;
    public static float Size_Middle = 0.8f;
    public static float Size_Small = 0.5f;

    public static string ImgName_Doll = "UI_DOLL_LV";
    public static string ImgName_Machine = "UI_MACHINE_LV";

    // Page
    public static int Tip_Count = 5;

    // Ads
    public static string Ads_GameID_AN = "YOUR_ANDROID_ADS_GAME_ID";
    public static string Ads_GameID_IOS = "YOUR_IOS_ADS_GAME_ID";
    public static float Ads_Time = 1;
}
