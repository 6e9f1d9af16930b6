/*
 * Loads the tutorial button table and converts one row into a TeachButtonData holding finger and
 * tip positions, angle, mask and ring flags and a target page.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachButtonMgr : DataSingleton<TeachButtonMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_teachButton.txt");
    }

    public TeachButtonData GetTeachButtonData(string id)
    {
        Dictionary<string, string> dic = GetValuesById(id);
        // An unknown id returns null.
        if (dic != null)
        {
            TeachButtonData temp = new TeachButtonData();
            temp.id = dic[TeachButtonKey.id.ToString()];
            temp.fingerPosition = temp.GetPosition(dic[TeachButtonKey.fingerPosition.ToString()]);
            temp.angle = int.Parse(dic[TeachButtonKey.angle.ToString()]);
            temp.tipPosition = temp.GetPosition(dic[TeachButtonKey.tipPosition.ToString()]);
            // The mask and ring flags are true only for the exact text "1".
            temp.isShowMask = dic[TeachButtonKey.hasMask.ToString()] == "1";
            temp.navigatePage = dic[TeachButtonKey.navigatePage.ToString()];
            temp.isShowRing = dic[TeachButtonKey.isShowRing.ToString()]=="1";
            return temp;
        }
        return null;
    }
}


public class TeachButtonData
{
    public string id;
    public Vector3 fingerPosition;
    public float angle;
    public Vector3 tipPosition;
    public bool isShowMask;
    public string navigatePage;
    public bool isShowRing;

    public Vector3 GetPosition(string positionStr)
    {
        // Expects "x,y,z", e.g. "1,2,0"; any other count of parts gives Vector3.zero.
        string[] keyVal = positionStr.Split(',');
        if (keyVal.Length == 3)
        {
            float x = float.Parse(keyVal[0]);
            float y = float.Parse(keyVal[1]);
            float z = float.Parse(keyVal[2]);
            return new Vector3(x, y, z);
        }
        return Vector3.zero;
    }
}
