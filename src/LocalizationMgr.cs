/*
 * Provides localised text from a tab-separated table; InitData resets the loaded flag and then
 * requests the table file. GetValue picks the column for the current server language, falling back
 * to the Chinese column. It formats the text with the given arguments and turns literal \n
 * sequences into line breaks.
 */
using UnityEngine;
using System.Collections.Generic;


public class LocalizationMgr : DataSingleton<LocalizationMgr>
{
    public LocalizationMgr()
    {

    }

    /// <summary>
    /// Loads the bundled localization text straight away, so text is available before the table
    /// loads. Existing entries are cleared first. This Awake hides DataSingleton's, so it keeps the
    /// manager across scene loads itself, as the base does for the other tables.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        idDataDic.Clear();

        TextAsset textasset = Resources.Load("DataTxt/Localization") as TextAsset;
        LoadTxt(textasset.text);
    }

    public void LoadTxt(string dataTxt)
    {
        // Stripping carriage returns first lets files with Windows line endings split cleanly on
        // newline characters.
        dataTxt = dataTxt.Replace("\r", string.Empty);
        string[] lines = dataTxt.Split('\n');

        Debug.Log("初始化文件：" + dataTxt);
        string keyNodeLine = lines[1];
        string[] keyNodes = keyNodeLine.Split('\t');

        for (int i = 2; i < lines.Length; i++)
        {
            string[] datas = lines[i].Split('\t');

            Dictionary<string, string> dataDic = new Dictionary<string, string>();
            for (int j = 0; j < datas.Length; j++)
            {
                dataDic.Add(keyNodes[j], datas[j]);
            }
            if (datas.Length > 1 && !idDataDic.ContainsKey(datas[0]))
            {
                idDataDic.Add(datas[0], dataDic);
            }
        }

    }


    public override void InitData()
    {
        _isLoaded = false;
        LoadDataSyn("type_localization.txt");
    }
  
    public string GetValue(string key, params object[] strs)
    {
        Dictionary<string, string> idDic = GetValuesById(key);

        if (idDic != null)
        {
            // A non-Chinese language uses the column named by its numeric setting value, but only
            // when the row has that column.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.language == (int)languageType.Chinese)
            {
                return string.Format((idDic[languageType.Chinese.ToString()]), strs).Replace("\\n", "\n");
            }
            else if (idDic.ContainsKey(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.language.ToString()))
            {
                return string.Format(idDic[MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.language.ToString()], strs).Replace("\\n", "\n");
            }
            else
            {
                return string.Format((idDic[languageType.Chinese.ToString()]), strs).Replace("\\n", "\n");
            }
        }
        else
        {
            // With no row for key, the key itself is used as the format string. A FormatException
            // is logged and then null is returned.
            try
            {
                return string.Format(key, strs).Replace("\\n", "\n");
            }
            catch (System.FormatException)
            {
                Debuger.Log(key);
                if (strs != null)
                {
                    Debuger.Log(strs.Length);
                }
            }

            return null;
        }
    }

}
