/*
 * Runs the options window. Start labels its buttons from Table_UI, routes the Language, Creator,
 * BGM and Fx buttons to OptionAct and the sliders to BarChangeValue, registers itself with
 * BackBtn, and shows current volumes and on/off states. OptionAct either opens a language or
 * credits popup, also registered with BackBtn, or toggles a sound source. Close shuts the open
 * popup if there is one and otherwise the window itself, saving options; the Escape key reaches
 * the same Close through BackBtn.
 */
using UnityEngine;

public class UI_Option : MonoBehaviour, IUIBasic {

	GameObject _popup = null;

	Color _activeColor = Color.white;
	Color _deactiveColor = new Color(1, 1, 1, 0.5f);

	void Start()
	{
		// Every option button sends OptionAct with its own GameObject, and OptionAct tells them
		// apart by name, so the child objects must stay named Language, Creator, BGM and Fx.
		string[] stringDefaultMessage = new string[]{"OptionAct"};

		transform.Find("Images/Name").GetComponent<UILabel>().text = Table_UI.getInstance.Text(50);

		GameObject languageButton = transform.Find("Images/Language").gameObject;
		languageButton.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(52);
		languageButton.GetComponentInChildren<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, languageButton);

		GameObject CreatorButton = transform.Find("Images/Creator").gameObject;
		CreatorButton.GetComponentInChildren<UILabel>().text = Table_UI.getInstance.Text(51);
		CreatorButton.GetComponentInChildren<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, CreatorButton);

		GameObject BgmButton = transform.Find("Images/BGM").gameObject;
		BgmButton.transform.Find("Btn").GetComponent<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, BgmButton);

		GameObject FxButton = transform.Find("Images/Fx").gameObject;
		FxButton.transform.Find("Btn").GetComponent<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, FxButton);

		UIButton exitButton = transform.Find("Images/Exit").GetComponent<UIButton>();
		exitButton.onClick = Utillity.getEvent(this, new string[]{"Close"}, null);

		string[] barChangeMessage = new string[]{"BarChangeValue"};

		// The BGM and Fx object names double as the SoundManager source keys in BarChangeValue and
		// setAudio.
		BgmButton.GetComponentInChildren<UISlider>().onChange = Utillity.getEvent(this, barChangeMessage, BgmButton);
		FxButton.GetComponentInChildren<UISlider>().onChange = Utillity.getEvent(this, barChangeMessage, FxButton);

		// Putting the window on the BackBtn stack lets Escape close it through Close.
		BackBtn.getinstance.Open(gameObject);

		BgmButton.GetComponentInChildren<UISlider>().value = SoundManager.getInstance.getVolume("BGM");
		FxButton.GetComponentInChildren<UISlider>().value = SoundManager.getInstance.getVolume("Fx");

		Debug.Log("MainSystem.bgmOn : " + MainSystem.bgmOn);
		Debug.Log("MainSystem.fxOn : " + MainSystem.fxOn);

		BgmButton.transform.Find("Btn/On").GetComponent<UISprite>().enabled = MainSystem.bgmOn;
		FxButton.transform.Find("Btn/On").GetComponent<UISprite>().enabled = MainSystem.fxOn;
	}

	public void EndOpen()
	{
		transform.Find("Images/BGM").GetComponentInChildren<UISlider>().ForceUpdate();
		transform.Find("Images/Fx").GetComponentInChildren<UISlider>().ForceUpdate();
	}

	public void Close()
	{
		// A popup is closed alone, leaving the window open. If Escape triggered this, BackBtn has
		// already removed the popup from its stack, and removing it again does nothing.
		if(_popup != null)
		{
			BackBtn.getinstance.CloseUI(_popup);
			UIEffect.getInstance.CloseScaling(_popup.transform.Find("Images").gameObject, _popup);
			_popup = null;
		}
		else
		{
			BackBtn.getinstance.CloseUI(gameObject);
			UIEffect.getInstance.CloseScaling(transform.Find("Images").gameObject, gameObject);

			// Options are saved only when the whole window closes.
			Utillity.SaveOption();
		}

		SoundManager.getInstance.PlayFx(5);
	}

	public void OptionAct(GameObject obj)
	{
		string[] stringDefaultMessage = new string[]{"Close"};

		switch(obj.name)
		{
		case "Language":
			_popup = Instantiate(Resources.Load(INI.p_Language)) as GameObject;
			UIEffect.getInstance.OpenScaling(_popup.transform.Find("Images").gameObject);
			// Passing this window as the message object makes Escape call this Close, which closes
			// the popup first.
			BackBtn.getinstance.Open(_popup, gameObject);

			string[] languageMessage = new string[]{"Language"};

			UIButton[] _LangBTns = _popup.transform.Find("Images/Contries").GetComponentsInChildren<UIButton>();
			for(int i = 0; i < _LangBTns.Length; i++)
			{
				_LangBTns[i].onClick = Utillity.getEvent(this, languageMessage, _LangBTns[i].gameObject);

				// Each country button's name must be an INI.Language member, or Enum.Parse throws.
				INI.Language _num = (INI.Language)System.Enum.Parse(typeof(INI.Language), _LangBTns[i].name);

				// Every language starts dimmed to half alpha, and only the one matching
				// MainSystem.myLanguage is drawn fully opaque.
				_LangBTns[i].GetComponent<UISprite>().color = _deactiveColor;
				if ((int)_num == MainSystem.myLanguage)
					_LangBTns[i].GetComponent<UISprite>().color = _activeColor;
			}

			_popup.transform.Find("Images/Exit").GetComponent<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, null);

			SoundManager.getInstance.PlayFx(2);
		break;
		case "Creator":
			Debug.Log("Creator");
			_popup = Instantiate(Resources.Load(INI.p_Creator)) as GameObject;
			UIEffect.getInstance.OpenScaling(_popup.transform.Find("Images").gameObject);
			BackBtn.getinstance.Open(_popup, gameObject);

			_popup.transform.Find("Images/Exit").GetComponent<UIButton>().onClick = Utillity.getEvent(this, stringDefaultMessage, null);

			SoundManager.getInstance.PlayFx(2);
		break;
		case "BGM":
			// setAudio flips the source and returns its new state, which shows or hides the On
			// sprite.
			obj.transform.Find("Btn/On").GetComponent<UISprite>().enabled = SoundManager.getInstance.setAudio(obj.name);
			SoundManager.getInstance.PlayFx(3);
		break;
		case "Fx":
			obj.transform.Find("Btn/On").GetComponent<UISprite>().enabled = SoundManager.getInstance.setAudio(obj.name);
			SoundManager.getInstance.PlayFx(3);
		break;
		}
	}

	public void Language(GameObject obj)
	{
		INI.Language _num = (INI.Language)System.Enum.Parse(typeof(INI.Language), obj.name);
		// The stored language is the enum value as an integer, the same form OptionAct compares
		// against.
		MainSystem.myLanguage = (int)_num;
		Debug.Log("Language Change : " + (INI.Language)MainSystem.myLanguage);

		SceneLoad.getInstance.Load(INI.s_LogoScene, UnityEngine.SceneManagement.LoadSceneMode.Single);
		SoundManager.getInstance.PlayFx(4);

		Utillity.SaveOption();
	}

	public void BarChangeValue(GameObject obj)
	{
		// The slider's value, 0 to 1, becomes the volume of the source named by obj.
		float value = obj.GetComponentInChildren<UISlider>().value;
		
		SoundManager.getInstance.setVolume(obj.name, value);
	}
}
