/*
 * Reads the Table_Doll text asset into pDic keyed by doll id, replacing any earlier load. It
 * splits the text on newlines, skips the first two lines and any line under three characters after
 * trimming, and parses each remaining line as id, prefab path and room position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Table_Doll
{
	public Dictionary<int, DollData> pDic; //!<[out] 인형 데이터.

	/**
	 * @brief 인형 정보 싱글톤.
	 **/
	private static Table_Doll instance = null;
	public static Table_Doll getInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new Table_Doll();
			}
			
			return instance;
		}
	}

	/**
	 * @brief Table_Doll 로드.
	 * @return void.
	 **/
	public void Load()
	{
		if (pDic != null)
		{
			pDic.Clear();
			pDic = null;
		}
		
		pDic = new Dictionary<int, DollData>();
		
		string tableLine = string.Empty;
		
		TextAsset asset = (TextAsset)Resources.Load("Table/Table_Doll");
		tableLine = asset.text;
		
		string[] _tableLine = tableLine.Split(new char[] {'\n'});
		
		ArrayList _list = new ArrayList();
		
		foreach (string s in _tableLine)
		{
			_list.Add(s);
		}
		
		for (int i = 2; i < _list.Count; i++)
		{
			tableLine = (string)_list[i];
			tableLine = tableLine.Trim();
			
			if (tableLine.Length < 3)
				continue;
			
			int col = 0;
			string[] _splitLine = tableLine.Split(new char[] { ',' });
			
			int key = int.Parse(_splitLine[col++]);

			DollData _getData = new DollData();
			_getData.myID = key;
			_getData.prefabPos = _splitLine[col++];
			// The grade is the id's hundreds part by integer division, so id 305 gives grade 3.
			_getData.myGrade = key / 100;
			_getData.myRoomPos = int.Parse(_splitLine[col++]);

			// A repeated id makes Add throw.
			pDic.Add(key, _getData);
		}
	}
}
