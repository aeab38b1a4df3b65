/*
 * Popup that calls its base Init with 302 on Start. When closed, it removes itself from BackBtn
 * before scaling out.
 */
using UnityEngine;

public class UI_PresentPopup : IPopupBasic, IUIBasic
{
    private string _nextPopup;

    // Use this for initialization
    void Start()
    {
        Init(302);
    }


    public void Close()
    {
        // Description : Backbtn에서 제외시키기
        BackBtn.getinstance.CloseUI(gameObject);

        UIEffect.getInstance.CloseScaling(transform.Find("Images").gameObject, gameObject);
    }

}
