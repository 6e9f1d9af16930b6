/*
 * Shows or hides a red-dot sprite and pins it to the top-left corner of its parent widget.
 * Visibility comes from the user's red point ID list, a named check run through RedPointHandle,
 * and first-sign flags in GlobalStaticData. It is recomputed at Start when IsStartRefrsh is set
 * and on every RefreshRedPoints broadcast. The listener added in Awake is removed in OnDestroy, so
 * destroyed instances stop receiving the message.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class RedPointData
{
    public int ID;
    public string methodName;
    public string[] methodParams;
}

public class RedPointControl : MonoBehaviour
{
    private UISprite redPoint;
    public RedPointData redPointData;

    /// <summary>
    /// Ids whose first-sign flag can force the dot on; filled once by the static constructor.
    /// </summary>
    private static List<string> fristShowList;
    static RedPointControl()
    {
        List<string> tempList = new List<string>();
        tempList.Add("18");
        tempList.Add("12");
        fristShowList = tempList;
    }

    private UIWidget parentWidget;
    public bool isCanSetPostion = true;
    public bool IsStartRefrsh = true;

    void Awake()
    {
        Messenger.AddListener("RefreshRedPoints", RefreshRedPoints);

        redPoint = GetComponent<UISprite>();
        if (redPoint)
        {
            redPoint.MakePixelPerfect();
        }
    }
   
    void Start()
    {
        if (IsStartRefrsh)
        {
            RefreshRedPoints();
        }
        
        SetRedpoint();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("RefreshRedPoints", RefreshRedPoints);
    }

    void RefreshRedPoints()
    {
        List<int> redPointIDs = DataSingleton<UserMgr>.instance.redPointIDs;

        // An ID of 0 skips the list check. ID 12 is also shown while the first-sign flag for "18"
        // is true.
        if (redPointData.ID != 0)
        {
            if (redPointIDs.Contains(redPointData.ID)) { NGUITools.SetActive(gameObject, true); }
            else { NGUITools.SetActive(gameObject, false); }
            if (redPointData.ID == 12 && GlobalStaticData.pagePayActivityCheckIsFristSgin.ContainsKey("18") && GlobalStaticData.pagePayActivityCheckIsFristSgin["18"])
            {
                NGUITools.SetActive(gameObject, true);
            }
        }
        // The named check runs after the ID check and overrides its result.
        if (!string.IsNullOrEmpty(redPointData.methodName))
        {
            bool isActive ;
            // For ids in fristShowList, the first-sign flag for the first parameter is ORed in.
            if (redPointData.methodParams != null && redPointData.methodParams.Length > 0 && CheckIsFristLoginShow(redPointData.methodParams[0]))
            {
                isActive =  MonoSingleton<RedPointHandle>.instance.InvokeMethod(redPointData.methodName, redPointData.methodParams) || GlobalStaticData.pagePayActivityCheckIsFristSgin[redPointData.methodParams[0]];
            }
            else
            {
                isActive =  MonoSingleton<RedPointHandle>.instance.InvokeMethod(redPointData.methodName, redPointData.methodParams);
            }
            NGUITools.SetActive(gameObject, isActive);
        }
    }


    void Update()
    {
        SetRedpoint();
    }

    private void SetRedpoint()
    {
        if (!isCanSetPostion) return;
        parentWidget = transform.parent.GetComponent<UIWidget>();
        if (parentWidget != null && redPoint)
        {
            Bounds b = parentWidget.CalculateBounds();
            // Inset 6 units from the parent's top-left corner, so parent bounds of 100 by 40 place
            // the dot at (-44, 14, 0). Update runs this every frame, so the dot follows changes in
            // the parent's size.
            transform.localPosition = new Vector3(-b.size.x / 2 + 6, b.size.y / 2 - 6, 0);

            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clears the first-sign flag for the first parameter, then re-evaluates with the named check
    /// alone.
    /// </summary>
    public void FristSgin()
    {
        if (redPointData.methodParams != null && redPointData.methodParams.Length > 0 && GlobalStaticData.pagePayActivityCheckIsFristSgin.ContainsKey(redPointData.methodParams[0]))
        {
            GlobalStaticData.pagePayActivityCheckIsFristSgin[redPointData.methodParams[0]] = false;
        }
        NGUITools.SetActive(gameObject, MonoSingleton<RedPointHandle>.instance.InvokeMethod(redPointData.methodName, redPointData.methodParams));
    }

    /// <summary>
    /// True only for a non-empty id found in fristShowList.
    /// </summary>
    private static bool CheckIsFristLoginShow(string id)
    {
        if (fristShowList == null || fristShowList.Count == 0 || string.IsNullOrEmpty(id) || !fristShowList.Contains(id))
        {
            if (id == "18")
            {
                Debug.Log(fristShowList + "\t\t" + fristShowList.Count + "\t\t" + fristShowList.Contains(id));
            }
            return false;
        }
        return true;
    }
}
