/*
 * Reads text tables by name, preferring a copy saved in PlayerPrefs under that name over the
 * TextAsset in Resources.
 */
using System;
using System.Text;
using System.Net.Sockets;
using UnityEngine;

public class TxtDataManager
{
    private static TxtDataManager _instance;

    public static TxtDataManager instance
    {
        get
        {
            if (_instance==null)
            {
                return new TxtDataManager();
            }
            return TxtDataManager.instance;
        }
    }

    public string ReturnTxt(string fileName)
    {
        string txtContent = string.Empty;
        if (PlayerPrefs.HasKey(fileName))
        {
            txtContent = PlayerPrefs.GetString(fileName);
        }else
        {
            var textAsset = Resources.Load<TextAsset>(fileName);
            txtContent = textAsset.text;
        }
        return txtContent;
    }

    public void SaveHeroTxt(string txtContent)
    {
    }

    public int GetHeroAttribute(int positionNum)
    {
        // Rows are split on carriage returns and the first two rows are skipped. The method
        // returns column 0 of the last row whose column 33 equals positionNum, or 0 when no row
        // matches.
        string[] contentArr=ReturnTxt("hero").Split('\r');
        int num=0;
        for (int i = 2; i < contentArr.Length; i++)
        {
            if (contentArr[i].Split('\t').Length>2&&contentArr[i].Split('\t')[33].Trim().ToString()==positionNum.ToString())
            {
                num = int.Parse(contentArr[i].Split('\t')[0].Trim().ToString());
            }
        }
        return num;
    }
}
