/*
 * Sets up a popup: plays an opening scale on its Images child, shows the Table_UI text for id in
 * the first UILabel found, and binds the Enter button to a method named Close on this component.
 */
using UnityEngine;

public class IPopupBasic : MonoBehaviour {

    public void Init(int id)
    {
        UIEffect.getInstance.OpenScaling(this.transform.Find("Images").gameObject);
        this.transform.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(id);

        string[] arrMethods = new string[] { "Close" };
        this.transform.Find("Images/Enter").GetComponent<UIButton>().onClick = Utillity.getEvent(this, arrMethods);
    }
}
