/*
 * Serializable buff data with object, effect and count fields, plus a PropPercent string that the
 * code treats as a comma list. The first item must match across merges, and later items have the
 * form key&value&... and so on. SetAddPropPercent merges another such list into it, adding the
 * numbers of items whose keys match through AddProp.
 */
using System.Text;
using System;
using UnityEngine;

[Serializable()]
public class IsSummonGameObjectData : BuffDataProbBase
{
    public float Time;
    public float CenterDistance;
    public GameObject Go;
    public float Radius;
    public int Number = 1;
    public string PropPercent = string.Empty;
    public GameObject CreateEffect;
    public String createEffectName;
    public GameObject DieEffect;
    public String dieEffectName;
    public bool IsDestroy;
    [HideInInspector]
    public string monsterId = string.Empty;
    [HideInInspector]
    public string AIModelName = string.Empty;
    public void SetAddPropPercent(string _proPercent)
    {
        // An empty or "0" list is simply replaced by the incoming one.
        if(string.IsNullOrEmpty(PropPercent) || PropPercent == "0") 
        {
            PropPercent = _proPercent;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            string[] prop1 = PropPercent.Split(',');
            string[] prop2 = _proPercent.Split(',');	
            // The result keeps the current list's items and order, and incoming items with new
            // keys are dropped. For example, "2,hp&10,atk&5" merged with "2,hp&4" gives
            // "2,hp&14,atk&5".
            for(int i = 0,isize = prop1.Length;i < isize;i++)
            {
                if(i == 0)
                {
                    // A mismatch in the first item is logged, and the incoming first item is used
                    // anyway.
                    if(prop1[i] != prop2[i])
                    {
                        Debug.LogError("前后技能等级不一致!");
                    }
                    sb.Append(prop2[i]);
                }
                else
                {
                    string[] propitem1 = prop1[i].Split('&');
                    // A substring test on the whole incoming string filters first; the loop then
                    // needs an exact key match, and without one the item stays unchanged.
                    if(_proPercent.Contains(propitem1[0]))
                    {
                        string merged = prop1[i];
                        for(int j = 1,jsize = prop2.Length;j < jsize;j++)
                        {
                            if(prop2[j].Split('&')[0] == propitem1[0])
                            {
                                merged = AddProp(prop1[i],prop2[j]);
                                break;
                            }
                        }
                        sb.Append(merged);
                    }
                    else
                    {
                        sb.Append(prop1[i]);
                    }
                }
                if(i < isize - 1)
                {
                    sb.Append(",");
                }
            }

            PropPercent = sb.ToString();
        }
    }

    protected string AddProp(string prop1,string prop2)
    {
        StringBuilder sb = new StringBuilder();
        string[] arr_prop1 = prop1.Split('&');
        string[] arr_prop2 = prop2.Split('&');

        if(arr_prop1[0] != arr_prop2[0])
        {
            return prop1;
        }
        // Items with different value counts log an error and return an empty string, which leaves
        // an empty item in the merged list.
        if(arr_prop1.Length != arr_prop2.Length)
        {
            Debug.LogError("召唤属性配置错误,prop1:" + prop1 + ",prop2:" + prop2);
            return string.Empty;
        }
        for(int i = 0,j = arr_prop1.Length;i < j;i++)
        {
            if(i == 0 && arr_prop1[i] == arr_prop2[i])
            {
                sb.Append(arr_prop1[i]).Append("&");
                continue;
            }
            // Values are summed position by position, so "hp&10&0.5" with "hp&4&0.25" gives
            // "hp&14&0.75"; a non-numeric value makes float.Parse throw.
            sb.Append(float.Parse(arr_prop1[i]) + float.Parse(arr_prop2[i]));
            if(i < j - 1)
            {
                sb.Append("&");
            }
        }
        return sb.ToString();
    }
}
