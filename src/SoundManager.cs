/*
 * Keeps one persistent sound object, built from a Resources prefab on first access, with two added
 * AudioSources: one loops background music and one plays overlapping effects, and both pick clips
 * by index from _sounds. The string keys "BGM" and "Fx" select a source for volume and on/off, and
 * the on/off state is mirrored into MainSystem flags.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	AudioSource _BGMSource; //!<[in] BGM 사운드.
	AudioSource _FxSource; //!<[in] 이펙트 사운드.
	public AudioClip[] _sounds; //!<[in] 저장된 사운드 배열.

	/**
	 * @brief 싱글톤 생성.
	 **/
	private static SoundManager instance = null;
	public static SoundManager getInstance
	{
		get
		{
			if(instance == null)
			{
				GameObject obj = Instantiate(Resources.Load("GamePrefabs/Manager_Sounds")) as GameObject;
				instance = obj.GetComponent<SoundManager>();
				DontDestroyOnLoad(obj);

				instance.Init();
			}
			return instance;
		}
	}

	/**
	 * @brief 초기화
	 **/
	void Init()
	{
		_BGMSource = instance.gameObject.AddComponent<AudioSource>();
		_FxSource = instance.gameObject.AddComponent<AudioSource>();
	}

	/**
	 * @brief 이펙트 사운드 출력.
	 * @param[in] index 배열값.
	 * @return void.
	 **/
	public void PlayFx(int index)
	{
		// An index equal to or beyond the clip count is ignored, so with five clips PlayFx(5)
		// plays nothing.
		if(_sounds.Length > index)
		{
			_FxSource.PlayOneShot(_sounds[index]);
		}
	}

	/**
	 * @brief BGM 사운드 출력.
	 * @param[in] index 배열값.
	 * @return void.
	 **/
	public void PlayBGM(int index)
	{
		if(_sounds.Length > index)
		{
			_BGMSource.Stop();
			_BGMSource.clip = _sounds[index];
			_BGMSource.loop = true;
			_BGMSource.Play(); 
		}
	}

	public void setVolume(string source, float volume)
	{
		switch(source){
		case "BGM":
			_BGMSource.volume = volume;
		break;
		case "Fx":
			_FxSource.volume = volume;
		break;
		}
	}
	public float getVolume(string source)
	{
		// Any name other than "BGM" or "Fx" leaves the returned volume at 0.
		float volume = 0;
		switch(source){
		case "BGM":
			volume = _BGMSource.volume;
		break;
		case "Fx":
			volume = _FxSource.volume;
		break;
		}

		return volume;
	}

	/// <summary>
	/// Flips the named source's enabled state and returns the new state; an unknown name changes
	/// nothing and returns false.
	/// </summary>
	public bool setAudio(string source)
	{
		bool changeValue = false;
		switch(source){
		case "BGM":
			_BGMSource.enabled = !_BGMSource.enabled;
			changeValue = _BGMSource.enabled;
			MainSystem.bgmOn = changeValue;
		break;
		case "Fx":
			_FxSource.enabled = !_FxSource.enabled;
			changeValue = _FxSource.enabled;
			MainSystem.fxOn = changeValue;
		break;
		}

		return changeValue;
	}

	public bool setAudio(string source, bool on)
	{
		switch(source){
		case "BGM":
			_BGMSource.enabled = on;
			MainSystem.bgmOn = on;
		break;
		case "Fx":
			_FxSource.enabled = on;
			MainSystem.fxOn = on;
		break;
		}

		return on;
	}
}
