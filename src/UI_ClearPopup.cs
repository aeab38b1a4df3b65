/*
 * Popup the lobby opens when MainSystem.stageOpen is set. Closing clears that flag, removes the
 * popup from BackBtn and scales it out.
 */
using UnityEngine;

public class UI_ClearPopup : IPopupBasic, IUIBasic {

    // Use this for initialization
    void Start()
    {
        Init(303);
    }

    public void Close()
    {
        MainSystem.stageOpen = false;

        // Description : BackBtn 제외시키기
        BackBtn.getinstance.CloseUI(gameObject);

        UIEffect.getInstance.CloseScaling(transform.Find("Images").gameObject, gameObject);
    }

}
