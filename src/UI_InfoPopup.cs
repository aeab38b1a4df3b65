/*
 * Info popup for the stage at MainSystem.curStage. Start fills the name, explanation, goal and
 * machine image from the stage table. It shows the account's collected count against the stage's
 * open request and lists the stage's dolls in a scroll grid. It registers itself with BackBtn when
 * shown. Close removes it from BackBtn, scales it out and plays a sound.
 */
using UnityEngine;

public class UI_InfoPopup : MonoBehaviour, IUIBasic {
    
	// Use this for initialization
	void Start () {

        // Description : Text설정
        transform.Find("Images/StageName").GetComponent<UILabel>().text = Table_UI.getInstance.Text(Table_Stage.getInstance.pDic[MainSystem.curStage].myName);
        transform.Find("Images/Explain/Label").GetComponent<UILabel>().text = Table_UI.getInstance.Text(Table_Stage.getInstance.pDic[MainSystem.curStage].myExplain);
        transform.Find("Images/Explain/Goal").GetComponent<UILabel>().text = Table_UI.getInstance.Text(181);
        transform.Find("Images/Dolls/Label").GetComponent<UILabel>().text = Table_UI.getInstance.Text(182);

        transform.Find("Images/Machine").GetComponent<UISprite>().spriteName = INI.ImgName_Machine + MainSystem.curStage;

        // Description : Exit버튼 클릭
        string[] closeMethods = new string[] { "Close" };
        transform.Find("Images/Exit").GetComponent<UIButton>().onClick = Utillity.getEvent(this, closeMethods);

        // Description : 도전과제

        int[] _dolls = Table_Stage.getInstance.pDic[MainSystem.curStage].myDolls;

        // Goal text reads collected over required. For example, 12 collected of an openRequest of
        // 30 shows "12/30".
        transform.Find("Images/Explain/Goal/text").GetComponent<UILabel>().text = MainSystem.account.stageDollCount[MainSystem.curStage] + "/" + Table_Stage.getInstance.pDic[MainSystem.curStage].openRequest;
        Transform grid = transform.Find("Images/Dolls/DollScroll/Grid");
        for (int i = 0; i < _dolls.Length; i++)
        {
            GameObject doll = Instantiate(Resources.Load(INI.p_DollInfo)) as GameObject;
            doll.name = "DollInfo_" + _dolls[i];
            doll.transform.parent = grid;
            // Doll entries are spaced 160 apart horizontally. ResetPosition after the loop snaps
            // the scroll view to the start of the new content.
            doll.transform.localPosition = new Vector3(160 * i, 0, 0);
            doll.transform.localScale = Vector3.one;

            UISprite dollImg = doll.transform.Find("Img").GetComponent<UISprite>();
            // Uses the same sprite naming as the lobby doll list: one-based stage number, "_0",
            // then the doll number modulo 100.
            dollImg.spriteName = INI.ImgName_Doll + (MainSystem.curStage + 1) + "_0" + _dolls[i] % 100;
            dollImg.MakePixelPerfect();

        }
        transform.Find("Images/Dolls/DollScroll").GetComponent<UIScrollView>().ResetPosition();

        // Description : Popup 등장시 이벤트 발동방지, Backbtn에 추가
        BackBtn.getinstance.Open(gameObject);
	}

    public void Close()
    {
        // Description : Backbtn에서 제외시키기
        BackBtn.getinstance.CloseUI(gameObject);

        UIEffect.getInstance.CloseScaling(transform.Find("Images").gameObject, gameObject);

        SoundManager.getInstance.PlayFx(5);
    }
}
