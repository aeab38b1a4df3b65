/*
 * Builds the lobby screen at startup and then handles its button events. Start instantiates the
 * stage-select window and the room camera and frame prefabs, and binds each button to a method
 * name on this component. It fills a doll list from the stage table and the account's doll counts,
 * fits the room camera to the screen aspect, and lays out the stage buttons in pages of four.
 * SelectTab switches between the game tab and the room tab, and room dolls are placed once, on the
 * first switch to the room tab. SelectStage sets MainSystem.curStage, and StartGame loads the game
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class LobbyScene : MonoBehaviour
{
    private GameObject _selectObj;      // 스테이지 선택창
    private GameObject _selectUI;       // 스테이지 선택창의 등급 선택 UI
    private UILabel _stageName;         // 선택한 스테이지 이름
    private GameObject[] _stageSelect;  // 각 스테이지 선택 버튼

    private GameObject[] _roomObjs;     // 방꾸 오브젝트들
    private GameObject[] _roomPoints;   // 인형이 하나만 있을 경우 위치들
    private GameObject[] _roomStagePoints;   // 스테이지 기본 인형 위치들
    /// <summary>
    /// Keyed by doll number. Each entry's object name ends in that number after an underscore, and
    /// setRoomDollUI and PresentDoll parse it back from there.
    /// </summary>
    private Dictionary<int, GameObject> _roomDollUI;   // 인형 리스트

    /// <summary>
    /// Set by setDollOnRoom, so room dolls are instantiated only once per scene however often the
    /// room tab is reopened.
    /// </summary>
    private bool _isCreate;             // 방꾸 생성 확인

    private UISprite[] _stageTabImg;    // 스테이지 선택창의 탭 이미지들
    private UISprite[] _horImg;         // 좌우 버튼
    public UIAtlas atlas;               // 아틀라스

    /// <summary>
    /// Index of the visible stage page. setGameTabImg keeps it between 0 and _stageTabImg.Length -
    /// 1.
    /// </summary>
    private int page;                   // 현재 탭

    #region 탭 관련 변수들
    private string[] tabNames = new string[] { "GameTab", "RoomTab" };  // 탭 이름들
    private string[] tabBgName = new string[] { "UI_TAB-FRAME_RED", "UI_TAB-FRAME_BLUE" };    // 탭 BG 이름들
    private string _curTab;             // 현재 탭
    private GameObject[] _tabs;         // 탭 버튼들
    #endregion

    private UISprite _bgUI;             // BG

    /// <summary>
    /// Once set, further StartGame calls do nothing, so the game scene load is requested at most
    /// once.
    /// </summary>
    private bool _isStart;              // 스테이지 시작했는지 확인

    // ScreenSetting
    void Start()
    {
        // 시작할때 페이드인
        Utillity.ScreenFade(false);

        // Description : Prefab 불러와서 SelectObj 만들기
        _selectObj = Instantiate(Resources.Load(INI.p_StageSelect)) as GameObject;
        // This highlight is moved by SelectStage onto the chosen stage button.
        _selectUI = _selectObj.transform.Find("GameTab/Windows/Stages/SelectImg").gameObject;

        // Description : 언어에 맞게 로고 변경 
        string titleName = "UI_IMG_TITLE_" + (INI.Language)MainSystem.myLanguage;
        if (titleName == "UI_IMG_TITLE_CN_B")
        {
            titleName = "UI_IMG_TITLE_CN";
        }
        if (MainSystem.myLanguage > 4)
        {
            titleName = "UI_IMG_TITLE_EN";
        }
        GameObject.Find("UI Root/bg/Title").GetComponent<UISprite>().spriteName = titleName;

        // Description : 버튼, 텍스트 초기설정
        GameObject startBtn = GameObject.Find("StartBtn");
        // Handlers are given as method-name strings, so renaming a target method such as StartBtn,
        // CreatePopup or SelectTab must be mirrored in these arrays.
        startBtn.GetComponent<UIButton>().onClick = Utillity.getEvent(this, new string[] { "StartBtn" });
        startBtn.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(0);
        _stageName = _selectObj.transform.Find("GameTab/Windows/Info").GetComponentInChildren<UILabel>();
        string[] popupMethods = new string[] { "CreatePopup" };
        // Info and Option share CreatePopup, which branches on the clicked object's name, so those
        // GameObject names must stay "Info" and "Option".
        _selectObj.transform.Find("GameTab/Windows/Info").GetComponent<UIButton>().onClick = Utillity.getEvent(this, popupMethods, _selectObj.transform.Find("GameTab/Windows/Info").gameObject);
        int openNum = MainSystem.account.curOpen;
        // curOpen is clamped so the medal sprite index stays within the stage range. For example,
        // with Stage_Count 8 and curOpen 8, the medal uses index 7.
        if (openNum >= INI.Stage_Count) openNum = INI.Stage_Count - 1;
        _selectObj.transform.Find("Medal").GetComponent<UISprite>().spriteName = INI.s_Medal + openNum;
        _selectObj.transform.Find("Option").GetComponent<UIButton>().onClick = Utillity.getEvent(this, popupMethods, _selectObj.transform.Find("Option").gameObject);
        string[] closeMethods = new string[] { "Close" };
        _selectObj.transform.Find("GameEnd").GetComponent<UIButton>().onClick = Utillity.getEvent(BackBtn.getinstance, closeMethods);

        // Description : 방꾸 오브젝트 만들기(new)
        _roomObjs = new GameObject[2];
        // Index 0 must be the camera prefab and index 1 the frame. Later code looks up the Camera
        // and the Points children on 0, and UI_RoomCam on 1.
        _roomObjs[0] = Instantiate(Resources.Load(INI.p_roomCam)) as GameObject;
        _roomObjs[1] = Instantiate(Resources.Load(INI.p_roomFrame)) as GameObject;

        // Description : 배경, 탭 초기설정
        _bgUI = _selectObj.transform.Find("Bg/Sprite").GetComponent<UISprite>();
        string[] tabMethods = new string[] { "SelectTab" };
        _tabs = new GameObject[tabNames.Length];
        _curTab = tabNames[0];
        for (int i = 0; i < _tabs.Length; i++)
        {
            _tabs[i] = _selectObj.transform.Find(tabNames[i]).gameObject;
            _tabs[i].GetComponent<UIButton>().onClick = Utillity.getEvent(this, tabMethods, _tabs[i]);
            // Tab labels use UI text entries 5 and 6, in tabNames order.
            _tabs[i].GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(5 + i);
        }
        // _roomObjs and _bgUI must already exist, because SelectTab toggles and re-skins them. Tab
        // 0 is chosen, so the doll list built below is not touched yet.
        SelectTab(_tabs[0]);

        // Description : 리스트 생성(new)
        _roomDollUI = new Dictionary<int, GameObject>();
        // Doll entries go under the room tab's scroll view, three per row.
        Transform grid = _tabs[1].transform.Find("Windows/Dolls/Scroll View");
        int count = 0;
        int size = 3;
 
        // 스테이지별 반복
        for (int i = 0; i < INI.Stage_Count; i++)
        {
            // 배치된 인형 반복
            for (int j = 0; j < Table_Stage.getInstance.pDic[i].myDolls.Length; j++)
            {
                int doll = Table_Stage.getInstance.pDic[i].myDolls[j];
                // Only dolls the account owns at least one of get an entry. Doll numbers must not
                // repeat across stages, because Dictionary.Add throws on a repeated key.
                if (MainSystem.account.dollCount[doll] > 0)              
                {
                    GameObject dollObj = Instantiate(Resources.Load(INI.p_roomDoll)) as GameObject;
                    dollObj.name = "RoomDoll_" + doll;
                    dollObj.transform.parent = grid;
                    dollObj.transform.localPosition = Vector3.zero;
                    dollObj.transform.localScale = Vector3.one;

                    _roomDollUI.Add(doll, dollObj);

                    UISprite dollImg = dollObj.transform.Find("Doll").GetComponent<UISprite>();
                    // The sprite name joins the doll prefix, the one-based stage number, "_0" and
                    // the doll number modulo 100. For example, stage index 2 and doll 305 give
                    // prefix + "3_05".
                    dollImg.spriteName = INI.ImgName_Doll + (i + 1) + "_0" + doll % 100;
                    dollImg.MakePixelPerfect();
                    // Rescales to a fixed height of 80 while keeping the aspect ratio. For
                    // example, a 120x160 sprite becomes 60x80.
                    float ratio = 80f / dollImg.height;
                    dollImg.width = (int)(dollImg.width * ratio);
                    dollImg.height = 80;

                    // Column count % 3 shifts x by RoomGrid_Width, starting from -RoomGrid_Width,
                    // and row count / 3 moves y down from 225. For example, count 4 sits at x 0, y
                    // 225 - RoomGrid_Height.
                    dollObj.transform.localPosition = new Vector3(-INI.RoomGrid_Width + (INI.RoomGrid_Width * (count % size)), 225 + (-INI.RoomGrid_Height * (count / size)));
                    count ++;
                }
            }
        }
        // 리스트 설정
        setRoomDollUI();

        // Description : 인형 UI 눌렀을 때 회전시키기
        Camera roomCam = _roomObjs[0].GetComponentInChildren<Camera>(true);
        Rect camRect = roomCam.rect;

        // x is the width an area of WindowRatio aspect would have at full screen height, and y is
        // its height at full screen width. The camera rect is remapped into that centered area.
        float x = Screen.height * INI.WindowRatio;
        float y = Screen.width / INI.WindowRatio;

        // For example, if the ratio were 2 on a 1000x1000 screen, y is 500 and the rect's vertical
        // span is squeezed into the band 0.25 to 0.75.
        if ((float)Screen.width / Screen.height < INI.WindowRatio)     // 기기의 비율이 작을 경우
        {
            camRect = new Rect(
                camRect.x,
                ((Screen.height - y) / 2 + (y * camRect.y)) / Screen.height,
                camRect.width,
                (((float)Screen.width / Screen.height) * (camRect.height / INI.WindowRatio))
            );
        }
        else        // 기기의 비율이 클 경우
        {
            // On wider screens the horizontal position and width are remapped instead, into a
            // centered band of width x.
            camRect = new Rect(
                ((Screen.width - x) / 2 + (x * camRect.x)) / Screen.width,
                camRect.y,
                (((float)Screen.height / Screen.width) * (camRect.width * INI.WindowRatio)),
                camRect.height
            );
        }
        roomCam.rect = camRect;
        // The frame's UI_RoomCam receives the camera, so drags on the frame rotate it.
        _roomObjs[1].GetComponentInChildren<UI_RoomCam>(true).setCam(roomCam);
        _roomObjs[1].GetComponentInChildren<UILabel>(true).text = Table_UI.getInstance.Text(304);

        // Description : 스테이지 선택창 탭 세팅
        int pageCount = (INI.Stage_Count + 3) / 4;
        _stageSelect = new GameObject[pageCount * 4];
        _stageTabImg = new UISprite[pageCount];

        // 좌우 이미지 컨트롤
        _horImg = new UISprite[2];
        _horImg[0] = _selectObj.transform.Find("GameTab/Windows/HorImages/left").GetComponent<UISprite>();
        _horImg[1] = _selectObj.transform.Find("GameTab/Windows/HorImages/right").GetComponent<UISprite>();
        string[] pageMethods = new string[] { "setGameTabImg" };
        for (int i = 0; i < 2; i++)
        {
            // Both arrows call setGameTabImg, which tells them apart by object name.
            _horImg[i].GetComponent<UIButton>().onClick = Utillity.getEvent(this, pageMethods, _horImg[i].gameObject);
        }

        // 탭 버튼들
        Transform tabPosition = _selectObj.transform.Find("GameTab/Windows/TabPosition");
        // Stages 페이지 세팅
        Transform stageGrid = _selectObj.transform.Find("GameTab/Windows/Stages/Grid");
        for (int p = 0; p < pageCount; p++)
        {
            // 스테이지 슬라이드 페이지
            Transform slidePage = (Instantiate(Resources.Load(INI.p_StageTab)) as GameObject).transform;
            slidePage.name = "StageTab_" + p;
            slidePage.parent = stageGrid;
            slidePage.localScale = Vector3.one;
            // Each page sits 1280 units to the right of the previous one, matching the scroll step
            // in setGameTabImg.
            slidePage.localPosition = p * new Vector3(1280, 0, 0);

            // 하단의 페이지 이미지들
            GameObject tabImg = new GameObject();
            tabImg.name = "StageTabImg_" + p;
            tabImg.transform.parent = tabPosition;
            tabImg.transform.localScale = Vector3.one;
            // Page indicator dots are 36 apart, starting at x -18.
            tabImg.transform.localPosition = new Vector3(-18 + (36 * p), 0, 0);
            _stageTabImg[p] = tabImg.AddComponent<UISprite>();
            _stageTabImg[p].atlas = atlas;
            _stageTabImg[p].spriteName = "UI_CIRCLE_H16";
            _stageTabImg[p].MakePixelPerfect();
            _stageTabImg[p].depth = 30;

            // 슬라이드 내부 스테이지들
            for (int i = 0; i < 4; i++)
            {
                int number = p * 4 + i;
                if (number < INI.Stage_Count)
                {
                    // 스테이지 만들기
                    _stageSelect[number] = Instantiate(Resources.Load(INI.p_Stage_Btn)) as GameObject;
                    _stageSelect[number].name = "Stage_" + number;
                    _stageSelect[number].transform.parent = slidePage;
                    _stageSelect[number].transform.localPosition = new Vector3(290 * i - 445, 0, 0);
                    _stageSelect[number].transform.localScale = Vector3.one;

                    _stageSelect[number].GetComponent<UISprite>().spriteName = INI.ImgName_Machine + number;
                    string[] stageGridName = new string[] { "SelectStage" };
                    // Clicking a button passes itself to SelectStage, which parses the stage
                    // number from the "Stage_<n>" name set above.
                    _stageSelect[number].GetComponent<UIButton>().onClick = Utillity.getEvent(this, stageGridName, _stageSelect[number]);
                    string[] stageStart = new string[] { "StartGame" };
                    // Start calls StartGame with no argument, which uses the stage already stored
                    // in MainSystem.curStage.
                    _stageSelect[number].transform.Find("Start").GetComponent<UIButton>().onClick = Utillity.getEvent(this, stageStart);

                    _stageSelect[number].transform.Find("Prepare").gameObject.SetActive(false);

                    // Stages up to and including curOpen are unlocked, matching the checks in
                    // SelectStage and StartGame.
                    if (number <= MainSystem.account.curOpen)
                    {
                        _stageSelect[number].transform.Find("Lock").gameObject.SetActive(false);
                    }
                }
                else     // 이미지가 더이상 없으면 투명화
                {
                    // Slots past the last stage get a bare button with no handlers, so every page
                    // shows four items. SelectStage's loop stops at Stage_Count and never touches
                    // them.
                    _stageSelect[number] = Instantiate(Resources.Load(INI.p_Stage_Btn)) as GameObject;
                    _stageSelect[number].name = "Stage_" + number;
                    _stageSelect[number].transform.parent = slidePage;
                    _stageSelect[number].transform.localPosition = new Vector3(290 * i - 440, 0, 0);
                    _stageSelect[number].transform.localScale = Vector3.one;
                }
            }
        }
        // Passing the left arrow decrements page from 0 and clamps it back to 0, which sets the
        // dots, arrows and scroll position for the first page.
        setGameTabImg(_horImg[0].gameObject);

        // The window stays hidden until StartBtn opens it.
        _selectObj.SetActive(false);
    }

    // LobbyTab의 버튼 이벤트
    public void StartBtn()
    {
        _selectObj.SetActive(true);
        // Re-selecting the stored stage shows its Start button and highlight. MainSystem.curStage
        // must be a valid index into _stageSelect.
        SelectStage(_stageSelect[MainSystem.curStage]);
    }
    public void SelectStage(GameObject grade)
    {
        string[] _name = grade.name.Split('_');
        int num = int.Parse(_name[1]);
        // Locked stages, and clicks while a scene is loading, only play a different sound and
        // leave curStage unchanged.
        if (num <= MainSystem.account.curOpen && !SceneLoad.getInstance.isLoading())
        {
            MainSystem.curStage = num;

            Debug.Log("MainSystem.gameGrade : " + MainSystem.curStage);

            // Start버튼 투명화
            for (int i = 0; i < INI.Stage_Count; i++)
            {
                if (i != num)
                {
                    _stageSelect[i].transform.Find("Start").gameObject.SetActive(false);
                }
            }
            _stageSelect[num].transform.Find("Start").gameObject.SetActive(true);

            _selectUI.transform.position = _stageSelect[num].transform.position;

            Debug.Log("stage num : " + num);
            Debug.Log("stage ex : " + Table_UI.getInstance.Text(Table_Stage.getInstance.pDic[num].myName));

            _stageName.text = Table_UI.getInstance.Text(Table_Stage.getInstance.pDic[num].myName);

            SoundManager.getInstance.PlayFx(7);
        }
        else
        {
            SoundManager.getInstance.PlayFx(2);
        }
    }
    public void StartGame()
    {
        Debug.Log("MainSystem.account.curOpen : " + MainSystem.account.curOpen);
        // Re-checks the lock against curOpen, because StartGame can run for whatever stage is
        // stored in curStage.
        if (!_isStart && MainSystem.curStage <= MainSystem.account.curOpen)
        {
            _isStart = true;
            MainSystem.gameState = INI.GameState.Wait;
            SceneLoad.getInstance.Load(INI.s_GameScene, LoadSceneMode.Single);
            SoundManager.getInstance.PlayFx(4);
        }
        else
        {
            Debug.Log("is Unlock");
        }
    }

    public void CreatePopup(GameObject obj)
    {
        // _popup stays null for Info. Only the Option popup passes its UI_Option component to
        // OpenScaling.
        MonoBehaviour _popup = null;
        string _popupPrefab = null;

        switch (obj.name)
        {
            case "Info":
                _popupPrefab = INI.p_InfoUI;
                SoundManager.getInstance.PlayFx(6);
                break;
            case "Option":
                _popupPrefab = INI.p_Option;
                SoundManager.getInstance.PlayFx(2);
                break;
        }

        // Names other than Info and Option leave _popupPrefab null, so nothing is created.
        if (_popupPrefab != null)
        {
            GameObject temp = Instantiate(Resources.Load(_popupPrefab)) as GameObject;
            if(obj.name == "Option")
            {
                _popup = temp.GetComponent<UI_Option>();
            }
            UIEffect.getInstance.OpenScaling(temp.transform.Find("Images").gameObject, _popup);
        }
    }

    // 선택된 탭 UI 바꾸기
    public void SelectTab(GameObject obj)
    {
        // The tab index follows tabNames order: 0 is the game tab and 1 is the room tab.
        _curTab = obj.name;
        int num = 0;
        for (int i = 0; i < _tabs.Length; i++)
        {
            if (_tabs[i].name != _curTab)
            {
                _tabs[i].transform.Find("Windows").gameObject.SetActive(false);
                // The selected tab gets depth 10 and the others 4, so it draws above them.
                _tabs[i].GetComponent<UISprite>().depth = 4;
            }
            else
            {
                _tabs[i].transform.Find("Windows").gameObject.SetActive(true);
                _tabs[i].GetComponent<UISprite>().depth = 10;
                num = i;
            }
        }
        // Entering the room tab refreshes the doll list and places room dolls on the first visit
        // only.
        if(num == 1)
        {
            setRoomDollUI();
            if (!_isCreate)
            {
                setDollOnRoom();
            }
        }
        for (int i = 0; i < _roomObjs.Length; i++)
        {
            // The room camera and frame are active only while the room tab is shown.
            _roomObjs[i].SetActive(num == 1);
        }
        _bgUI.spriteName = tabBgName[num];

        SoundManager.getInstance.PlayFx(3);
    }

    public void setGameTabImg(GameObject pageObj)
    {
        // Any object not named "left" counts as the right arrow.
        if (pageObj.name == "left")
        {
            page--;
            if (page < 0)
            {
                page = 0;
            }
        }
        else
        {
            page++;
            if (page > _stageTabImg.Length - 1)
            {
                page = _stageTabImg.Length - 1;
            }
        }
        for (int i = 0; i < _stageTabImg.Length; i++)
        {
            _stageTabImg[i].alpha = 0.5f;
        }
        _stageTabImg[page].alpha = 1f;

        _horImg[0].enabled = true;
        _horImg[1].enabled = true;
        // The left arrow is hidden on the first page, and the right arrow on the last.
        if (page == 0)
        {
            _horImg[0].enabled = false;
        }
        else if (page == _stageTabImg.Length - 1)
        {
            _horImg[1].enabled = false;
        }
        // Scrolls the stage panel so page p lands at x -1280p + 10. For example, page 2 targets x
        // -2550.
        SpringPanel.Begin(_selectObj.transform.Find("GameTab/Windows/Stages").gameObject, new Vector3((-1280 * page) + 10, -90, 0), 5);
    }

    // 유저 레벨에 맞춰서 인형 세팅
    private void setDollOnRoom()
    {
        _isCreate = true;

        // 인형위치들
        Transform[] points = _roomObjs[0].transform.Find("Points").GetComponentsInChildren<Transform>(true);
        _roomPoints = new GameObject[points.Length - 1];
        for (int i = 0; i < _roomPoints.Length; i++)
        {
            _roomPoints[i] = points[i + 1].gameObject;
        }

        Transform[] stagePoints = _roomObjs[0].transform.Find("StagePoints").GetComponentsInChildren<Transform>(true);
        _roomStagePoints = new GameObject[stagePoints.Length - 1];
        for (int i = 0; i < _roomStagePoints.Length; i++)
        {
            _roomStagePoints[i] = stagePoints[i + 1].gameObject;
        }

        // Places one default doll, the first in the stage's list, for each cleared stage, on that
        // stage's point at Size_Big. For example, curOpen 3 fills stage points 0 to 2.
        int stageCount = MainSystem.account.curOpen;
        // 클리어 한 스테이지의 기본인형
        for (int i = 0; i < stageCount; i++)
        {
            int dollNum = Table_Stage.getInstance.pDic[i].myDolls[0];
            GameObject doll = Instantiate(Resources.Load(Table_Doll.getInstance.pDic[dollNum].prefabPos)) as GameObject;
            doll.transform.rotation = (Resources.Load(Table_Doll.getInstance.pDic[dollNum].prefabPos) as GameObject).transform.rotation;
            doll.transform.parent = _roomStagePoints[i].transform;
            doll.transform.localPosition = Vector3.zero;
            doll.transform.localScale = doll.transform.localScale * INI.Size_Big;
        }

        // The current stage's doll list is read next. curOpen is clamped, so once every stage is
        // open the last stage's list is used.
        if (stageCount >= INI.Stage_Count) stageCount = INI.Stage_Count - 1;

        int[] dollList = Table_Stage.getInstance.pDic[stageCount].myDolls;
        for (int i = 0; i < dollList.Length; i++)
        {
            int _count = MainSystem.account.dollCount[dollList[i]];
            if (_count > 0)
            {
                GameObject doll = Instantiate(Resources.Load(Table_Doll.getInstance.pDic[dollList[i]].prefabPos)) as GameObject;
                // Each owned doll gets a random facing and is attached to the room point given by
                // its table entry's myRoomPos.
                doll.transform.rotation = Quaternion.LookRotation(UnityEngine.Random.insideUnitSphere);
                doll.transform.parent = _roomPoints[Table_Doll.getInstance.pDic[dollList[i]].myRoomPos].transform;
                doll.transform.localPosition = Vector3.zero;

                // Fewer than 20 owned gives Size_Small, and 20 or more gives Size_Middle. 20 is
                // also the count at which setRoomDollUI offers a present.
                if (_count < 20)
                {
                    doll.transform.localScale = doll.transform.localScale * INI.Size_Small;
                }
                else
                {
                    doll.transform.localScale = doll.transform.localScale * INI.Size_Middle;
                }
            }
        }

        // MainSystem.stageOpen is cleared again when UI_ClearPopup closes.
        if (MainSystem.stageOpen)
        {
            GameObject clear = Instantiate(Resources.Load(INI.p_clearPopup)) as GameObject;
            BackBtn.getinstance.Open(clear);
        }
    }

    public void PresentDoll(GameObject obj)
    {
        // The doll number is parsed from the "RoomDoll_<n>" name given in Start.
        string[] _name = obj.name.Split('_');
        int dollNum = int.Parse(_name[1]);

        GameObject temp = Instantiate(Resources.Load(INI.p_present)) as GameObject;
        temp.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(302);  // UIText 수정
        BackBtn.getinstance.Open(temp);

        // The present flag is stored before the account is saved below, so the check icon is
        // restored on later visits by setRoomDollUI.
        MainSystem.account.isDollPresent[dollNum] = true;

        // 버튼 수정
        UISprite roomUI = obj.transform.Find("Img_Event").GetComponentInChildren<UISprite>();
        
        roomUI.spriteName = "UI_ICON_CHECK_H72";
        roomUI.MakePixelPerfect();
        // Disabling the collider stops the same present from being claimed twice.
        roomUI.GetComponent<BoxCollider>().enabled = false;

        Utillity.SaveAccount();
    }

    private void setRoomDollUI()
    {
        foreach (GameObject obj in _roomDollUI.Values)
        {
            int dollNum = int.Parse(obj.name.Split('_')[1]);
            // Dolls owned 20 or more times show an event icon instead of a count. It is a check if
            // already presented, otherwise a button bound to PresentDoll.
            if (MainSystem.account.dollCount[dollNum] >= 20)
            {
                UISprite roomUI = obj.transform.Find("Img_Event").GetComponentInChildren<UISprite>(true);
                UIButton btn = roomUI.GetComponent<UIButton>();

                if (MainSystem.account.isDollPresent[dollNum])
                {           
                    roomUI.spriteName = "UI_ICON_CHECK_H72";
                    btn.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    roomUI.spriteName = "UI_FRAME_LOVE";
                    btn.onClick = Utillity.getEvent(this, new string[] { "PresentDoll" }, obj);
                }
                roomUI.MakePixelPerfect();
                obj.GetComponentInChildren<UILabel>(true).enabled = false;
            }
            else
            {
                obj.transform.Find("Img_Event").gameObject.SetActive(false);
                // Below 20, the event icon is hidden and the label shows the owned count.
                obj.GetComponentInChildren<UILabel>(true).text = MainSystem.account.dollCount[dollNum] + "";
            }
        }
    }
}
