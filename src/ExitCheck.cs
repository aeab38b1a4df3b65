/*
 * Counts a doll as won when it enters this trigger. The name built by Manager_Game.DropDoll is
 * split on '_', so "A_5_12" gives doll number 5 and running index 12. Each index counts once, even
 * if the doll triggers again before Destroy takes effect; the doll is then recorded, a win result
 * opens, and the remaining count drops.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExitCheck : MonoBehaviour
{
	private List<int> _dollNums;
	private UI_GetDoll _getDoll;

	void Start()
	{
		Debug.Log(MainSystem.GameUIRoot);
		_getDoll = MainSystem.GameUIRoot.transform.Find("Info/GetDollPos").GetComponent<UI_GetDoll>();
		_dollNums = new List<int>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer(INI.s_DollLayer))
		{
			string[] names = other.gameObject.name.Split('_');
			int num = int.Parse(names[1]);
			int count = int.Parse(names[2]);

			if (!_dollNums.Contains(count))
			{
				_dollNums.Add(count);		
				Utillity.GetDoll(num);
				_getDoll.GetDoll(num);
				(Instantiate(Resources.Load(INI.p_ResultUI)) as GameObject).GetComponent<UI_Result>().Result(true, false);
				Manager_Game.getInstance._resultPopup = true;
				Destroy(other.gameObject);
				
				Debug.Log("Doll Count : " + MainSystem.dollCount);
				
				if (--MainSystem.dollCount <= 0)
				{
					SoundManager.getInstance.PlayFx(16);
				}
			}
		}
	}
}
