/*
 * Static helpers shared across scenes: a persistent screen fade, line-based CSV reading and
 * writing under Application.persistentDataPath, saving and loading the account, doll and option
 * files, building NGUI click delegates, and recording a caught doll. Every save file starts with
 * two header rows that loaders skip by starting at index 2. LoadAccount needs INI.Stage_Count and
 * the stage table ready, since it walks every stage, and SaveAccount reads the doll table. GetDoll
 * updates MainSystem.account and writes both progress files straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

public class Utillity {

    /// <summary>
    /// Forward creates the fade object on first use and plays its alpha tween forward; reverse
    /// plays it backward, attaches a Destroy component with time 1 and forgets the object.
    /// </summary>
    public static void ScreenFade(bool _forward)
    {
        if (MainSystem.objFade == null)
        {
            GameObject fadeObj = (GameObject)Object.Instantiate(Resources.Load("GamePrefabs/UI/Common/UI_Fade"));
            fadeObj.transform.position = new Vector3(-1000, 0, 0);
            Object.DontDestroyOnLoad(fadeObj);

            MainSystem.objFade = fadeObj;
        }

        MainSystem.objFade.GetComponent<TweenAlpha>().Play(_forward);

        if (!_forward)
        {
            MainSystem.objFade.AddComponent<Destroy>().time = 1;
            // Clearing the reference leaves the old object to finish on its own while a later
            // forward call instantiates a new one.
            MainSystem.objFade = null;
        }
    }
    #region CREATE TEXT FILE
    /// <summary>
    /// Overwrites the file with UTF-8 text, one entry per line, dropping empty strings; every entry
    /// must be a string or the foreach cast throws.
    /// </summary>
    public static void CreateText(ArrayList kArray, string fileName)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8);

        foreach (string data in kArray)
        {
            if (data != string.Empty)
            {
                sw.WriteLine(data);
            }
        }
        sw.Flush();
        sw.Close();
        Debug.Log("CreateText : " + path);
    }
    #endregion

    /// <summary>
    /// Returns every line in order, header rows included, or an empty list when the file does not
    /// exist; callers treat empty as no save.
    /// </summary>
    public static ArrayList LoadText(string fileName)
    {
        string data = string.Empty;
        string path = Application.persistentDataPath + "/" + fileName;

        ArrayList kArray = new ArrayList();

        if (!File.Exists(path))
        {
            return kArray;
        }

        StreamReader sr = new StreamReader(path, Encoding.UTF8);
        while ((data = sr.ReadLine()) != null)
        {
            kArray.Add(data);
        }
        sr.Close();
        Debug.Log("LoadText : " + path);

        return kArray;
    }

    /// <summary>
    /// Writes the account file as a type row, a name row and one row curOpen,craneCoin, then the
    /// doll file with one ID,Count,isPresent row per doll in Table_Doll. Each table doll ID must
    /// already be in dollCount; one missing from isDollPresent is added as false so every row has
    /// three columns.
    /// </summary>
    public static void SaveAccount()
    {
        ArrayList list = new ArrayList();

        list.Add("int,int");
        list.Add("해금위치,크레인코인");

        string str = string.Empty;
        str += MainSystem.account.curOpen.ToString() + ",";
        str += MainSystem.account.craneCoin.ToString();

        list.Add(str);
        Utillity.CreateText(list, INI.s_AccountSave);

        ArrayList dollList = new ArrayList();
        dollList.Add("int,int,bool");
        dollList.Add("ID,Count,isPresent");
        string dollRow = string.Empty;
        foreach (DollData data in Table_Doll.getInstance.pDic.Values)
        {
            dollRow += data.myID + ",";
            dollRow += MainSystem.account.dollCount[data.myID] + ",";
            if (MainSystem.account.isDollPresent.ContainsKey(data.myID))
            {
                dollRow += MainSystem.account.isDollPresent[data.myID];
            }
            else
            {
                MainSystem.account.isDollPresent.Add(data.myID, false);
                dollRow += MainSystem.account.isDollPresent[data.myID];
            }
            dollList.Add(dollRow);
            dollRow = string.Empty;
        }
        Utillity.CreateText(dollList, INI.s_DollFile);

    }

    /// <summary>
    /// Builds MainSystem.account. If either file is missing or empty, a fresh account gets the
    /// default coins and zero counts and is saved at once; otherwise both files are parsed, and old
    /// two-column doll rows or stage dolls absent from the save trigger a resave.
    /// </summary>
    public static void LoadAccount()
    {
        ArrayList accountList = LoadText(INI.s_AccountSave);
        ArrayList dollList = LoadText(INI.s_DollFile);

        if (accountList.Count == 0 || dollList.Count == 0)
        {
            cAccount mAccount = new cAccount();
            
            if (INI.IsDebug)
            {
                // Example: with IsDebug set and Stage_Count 5, curOpen becomes 4.
                mAccount.curOpen = (INI.Stage_Count - 1);
            }
            mAccount.craneCoin = INI.Default_CraneCoin;

            Dictionary<int, int> _dollCount = new Dictionary<int,int>();
            Dictionary<int, bool> _dollPresent = new Dictionary<int, bool>();

            for (int i = 0; i < INI.Stage_Count; i++)
            {
                for (int j = 0; j < Table_Stage.getInstance.pDic[i].myDolls.Length; j++)
                {
                    // Fresh IDs encode stage and slot as stage*100 + index, e.g. stage 2's third
                    // doll is 202; GetDoll takes id/100 as the doll's stage.
                    _dollCount.Add(i * 100 + j, 0);
                    _dollPresent.Add(i * 100 + j, false);
                }
            }
            
            mAccount.isDollPresent = _dollPresent;
            mAccount.dollCount = _dollCount;
            mAccount.stageDollCount = new int[INI.Stage_Count];

            MainSystem.account = mAccount;
            SaveAccount();
        }
        else
        {
            MainSystem.account = new cAccount();
            // Each data row overwrites the previous one, so only the last row counts.
            for (int i = 2; i < accountList.Count; i++)
            {
                string tempstr = (string)accountList[i];
                string[] datastr = tempstr.Split(',');

                int col = 0;
                MainSystem.account.curOpen = int.Parse(datastr[col++]);
                MainSystem.account.craneCoin = int.Parse(datastr[col++]);
            }

            if (INI.IsDebug)
            {
                MainSystem.account.curOpen = (INI.Stage_Count - 1);
            }
            bool isNewDollData = false;
            Dictionary<int, bool> _dollPresent = new Dictionary<int, bool>();
            Dictionary<int, int> _dollCount = new Dictionary<int, int>();
            for (int i = 2; i < dollList.Count; i++)
            {
                string tempstr = (string)dollList[i];
                string[] datastr = tempstr.Split(',');

                int col = 0;
                int id = int.Parse(datastr[col++]);
                _dollCount.Add(id, int.Parse(datastr[col++]));
                // Two-column rows lack the present flag; it defaults to false and the file is
                // rewritten with three columns.
                if (datastr.Length < 3)
                {
                    _dollPresent.Add(id, false);
                    isNewDollData = true;
                }
                else
                {
                    _dollPresent.Add(id, bool.Parse(datastr[col++]));
                }
            }

            MainSystem.account.dollCount = _dollCount;
            MainSystem.account.isDollPresent = _dollPresent;

            int[] stageCounts = new int[INI.Stage_Count];
            for (int i = 0; i < INI.Stage_Count; i++)
			{
                int[] stageDolls = Table_Stage.getInstance.pDic[i].myDolls;
                for (int j = 0 ; j < stageDolls.Length; j++)
                {
                    // Dolls listed by a stage but absent from the save start at zero.
                    if (!MainSystem.account.dollCount.ContainsKey(stageDolls[j]))
                    {
                        isNewDollData = true;
                        MainSystem.account.dollCount.Add(stageDolls[j], 0);
                    }
                    stageCounts[i] += MainSystem.account.dollCount[stageDolls[j]];
                }
                // Stores progress toward the next unlock as the total modulo openRequest, e.g. 12
                // dolls with openRequest 5 give 2; openRequest must be nonzero.
                stageCounts[i] = stageCounts[i] % Table_Stage.getInstance.pDic[i].openRequest;
			}
            MainSystem.account.stageDollCount = stageCounts;

            if (isNewDollData)
            {
                SaveAccount();
            }
        }
    }

    public static void SaveOption()
    {
        ArrayList list = new ArrayList();

        // Two header rows, then one key,value row per setting, keyed by the INI option names.
        list.Add("Index,Value");
        list.Add("설정목록,값");

        string str = string.Empty;
        str += INI.s_Language + "," + MainSystem.myLanguage.ToString();

        list.Add(str);

        str = string.Empty;
        str += INI.s_BGM + "," + MainSystem.bgmOn.ToString();

        list.Add(str);

        str = string.Empty;
        // Invariant culture keeps '.' as the decimal separator so LoadOption reads the same text
        // on any locale.
        str += INI.s_BGMValue + "," + SoundManager.getInstance.getVolume("BGM").ToString(CultureInfo.InvariantCulture);

        list.Add(str);

        str = string.Empty;
        str += INI.s_Fx + "," + MainSystem.fxOn.ToString();

        list.Add(str);

        str = string.Empty;
        str += INI.s_FxValue + "," + SoundManager.getInstance.getVolume("Fx").ToString(CultureInfo.InvariantCulture);

        list.Add(str);

        Utillity.CreateText(list, INI.s_SaveFile);
    }

    public static void LoadOption()
    {
        ArrayList list = LoadText(INI.s_SaveFile);

        Dictionary<string, string> _data = new Dictionary<string, string>();

        // No option file yet: the current in-memory settings are written out as the defaults.
        if (list.Count == 0)
        {
            SaveOption();
        }
        else
        {
            for (int i = 2; i < list.Count; i++)
            {
                string keystr = (string)list[i];
                string[] datastr = keystr.Split(',');

                // Only the first two cells of each row are used; a repeated key throws.
                _data.Add(datastr[0], datastr[1]);
            }
            MainSystem.myLanguage = int.Parse(_data[INI.s_Language]);
            SoundManager.getInstance.setAudio("BGM", bool.Parse(_data[INI.s_BGM]));
            SoundManager.getInstance.setVolume("BGM", float.Parse(_data[INI.s_BGMValue], CultureInfo.InvariantCulture));
            SoundManager.getInstance.setAudio("Fx", bool.Parse(_data[INI.s_Fx]));
            SoundManager.getInstance.setVolume("Fx", float.Parse(_data[INI.s_FxValue], CultureInfo.InvariantCulture));
        }
    }

	/// <summary>
	/// Builds one NGUI EventDelegate per method name on target. When obj is given it becomes each
	/// delegate's first argument, so each named method must take at least one parameter.
	/// </summary>
	public static List<EventDelegate> getEvent(MonoBehaviour target, string[] methods, GameObject obj = null)
	{
		List<EventDelegate> kList = new List<EventDelegate>();
		
		for (int i=0; i<methods.Length; i++)
		{
			EventDelegate _event = new EventDelegate(target, methods[i]);
			
			if(obj != null)
			{
				EventDelegate.Parameter par = new EventDelegate.Parameter();
				par.obj = obj;
				par.expectedType = obj.GetType();
				_event.parameters[0] = par;
			}
			
			kList.Add(_event);
		}
		return kList;
	}

    /// <summary>
    /// Records a caught doll: bumps its count, recomputes the current stage's progress, and if the
    /// doll belongs to the highest open stage and that stage's total reaches openRequest, unlocks
    /// the next stage and sets the notice flags before saving.
    /// </summary>
    public static void GetDoll(int id)
    {
        MainSystem.account.dollCount[id]++;
        
        int tempCount = 0;
        int[] arr = Table_Stage.getInstance.pDic[MainSystem.curStage].myDolls;
        for (int i = 0; i < arr.Length; i++)
        {
            tempCount += MainSystem.account.dollCount[arr[i]];
        }
        MainSystem.account.stageDollCount[MainSystem.curStage] = tempCount % Table_Stage.getInstance.pDic[MainSystem.curStage].openRequest;

        // Example: curOpen and curStage 2, doll 203, openRequest 5; the fifth doll of stage 2
        // makes tempCount 5, so curOpen becomes 3. The test uses the full total, not the modulo
        // value stored above.
        if(id/100 == MainSystem.account.curOpen && tempCount >= Table_Stage.getInstance.pDic[MainSystem.account.curOpen].openRequest)
        {
            MainSystem.account.curOpen++;
            MainSystem.stageOpen = true;
            MainSystem.openNotice = false;
            Debug.Log("스테이지 해금");
            Manager_Game.getInstance.setMedal();
        }

        Utillity.SaveAccount();
    }

    
    /// <summary>
    /// Returns cur unchanged.
    /// </summary>
    public static float ViewPortCal(float cur)
    {
        return 1 * cur;
    }
}
