/*
 * Lazily created singleton that loads the Resources text asset Table/Table_UI into a map from text
 * ID to one string per language, and returns the string for the current language. Load must run
 * before Text, which otherwise finds pDic null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Table_UI 
{

    public Dictionary<int, string[]> pDic;

    public Table_UI()
    {
    }

    private static Table_UI instance = null;
    public static Table_UI getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new Table_UI();
            }
            return instance;
        }
    }


    public void Load()
    {
        if (pDic != null)
        {
            pDic.Clear();
            pDic = null;
        }
        pDic = new Dictionary<int, string[]>();

        string TableText = string.Empty;

        TextAsset txtAsset = (TextAsset)Resources.Load("Table/Table_UI");

        TableText = txtAsset.text;

        string[] TempLine = TableText.Split('\n');
        ArrayList ListLine = new ArrayList();

        foreach (string st in TempLine)
        {
            ListLine.Add(st);
        }

        // Rows 0 and 1 are headers; trimmed lines under three characters, such as a trailing blank
        // line, are skipped.
        for (int i = 2; i < ListLine.Count; i++)
        {
            TableText = (string)ListLine[i];
            TableText = TableText.Trim();
            if (TableText.Length < 3)
            {
                continue;
            }

            int col = 0;
            string[] Temp = TableText.Split(',');

            int id = int.Parse(Temp[col++]);
            // After the ID each row needs one cell per INI.Language member, ten in all; a shorter
            // row throws IndexOutOfRangeException and extra cells are ignored.
            string[] arr = new string[System.Enum.GetNames(typeof(INI.Language)).Length];
            for (int j = 0; j < arr.Length; j++)
            {
                arr[j] = Temp[col++];
            }

            // A repeated ID throws from Dictionary.Add.
            pDic.Add(id, arr);
        }
    }

    public string Text(int id)
    {
        // An unknown ID throws KeyNotFoundException.
        return pDic[id][MainSystem.myLanguage];
    }
}
