/*
 * Reads the Table_Stage text asset into pDic keyed by stage id, replacing any earlier load, and
 * publishes the row count as INI.Stage_Count. The first two lines are skipped, as is any line
 * under three characters after trimming. Each remaining line gives id, name and explain text ids,
 * an underscore list of doll ids, the open request and the doll count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Table_Stage
{
	public Dictionary<int, StageData> pDic; //!<[out] Stage 데이터.

	/**
	 * @brief Stage 정보 싱글톤.
	 **/
	private static Table_Stage instance = null;
	public static Table_Stage getInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new Table_Stage();
			}
			
			return instance;
		}
	}

	/**
	 * @brief Stage 정보 로드.
	 * @return void.
	 **/
	public void Load()
	{
		if (pDic != null)
		{
			pDic.Clear();
			pDic = null;
		}
		
		pDic = new Dictionary<int, StageData>();
		
		string tableLine = string.Empty;
		
		TextAsset asset = (TextAsset)Resources.Load("Table/Table_Stage");
		tableLine = asset.text;
		
		string[] _tableLine = tableLine.Split(new char[] {'\n'});
		
		ArrayList _list = new ArrayList();
		
		foreach (string s in _tableLine)
		{
			_list.Add(s);
		}
		
		for (int i = 2; i < _list.Count; i++)
		{
			PlayerPrefs.SetInt("a", 1);

			int test = PlayerPrefs.GetInt("a");

			tableLine = (string)_list[i];
			tableLine = tableLine.Trim();
			
			if (tableLine.Length < 3)
				continue;
			
			int col = 0;
			string[] _splitLine = tableLine.Split(new char[] { ',' });
			
			int key = int.Parse(_splitLine[col++]);

			StageData _getData = new StageData();
			_getData.myID = key;
			_getData.myName = int.Parse(_splitLine[col++]);
			_getData.myExplain = int.Parse(_splitLine[col++]);

			// A cell such as 101_102_103 becomes the array 101, 102, 103; every piece must parse
			// as an integer or int.Parse throws.
			string[] _dollLine = _splitLine[col++].Split(new char[] { '_' });
			int[] _doll = new int[_dollLine.Length];
			for(int j = 0; j < _doll.Length; j++)
			{
				_doll[j] = int.Parse(_dollLine[j]);
			}
			_getData.myDolls = _doll;

			_getData.openRequest = int.Parse(_splitLine[col++]);
			_getData.dollCount = int.Parse(_splitLine[col++]);

			pDic.Add(key, _getData);
		}

		INI.Stage_Count = pDic.Count;
	}
}
