/*
 * Builds and places the tutorial pointer: a hand, a ring and a tip label with an optional head
 * picture. Each init method reads its step's settings from TeachMgr. OnCreateHand must run first,
 * since it picks the left or right tip and assigns the tips and head fields that the rest of the
 * setup writes to. InitGUIButtonHand parents the pointer to a button and can slide it in from the
 * screen edge nearest the tip. InitOnlyHand shows just the hand on a target.
 */
using UnityEngine;
using System.Collections.Generic;

// 新手引导的手势创建
public class TeachHand : MonoBehaviour {

    private UILabel tips = null;

    private UITexture head = null;
    // 手指
    public Transform handPos;

    public Transform tipPos;

    public Transform leftTip;

    public Transform rightTip;

    /// <summary>
    /// Either leftTip or rightTip, chosen by OnCreateHand; the other one is deactivated.
    /// </summary>
    private Transform realTip;

    public Transform teachRingObject;

    public Transform handObject;

    public TeachHandMoveDirector moveDirector;

    public Transform handRing;

    private TweenPosition tweenPosition;

    private string curStepId;

    /// <summary>
    /// Set by SetTweenPositionFrom; if it is already true when Start runs, the pointer is parked
    /// far off screen.
    /// </summary>
    private bool hasTweenMove = false;

    private bool isLeftOrRight = true;

    void Awake()
    {
        tweenPosition = GetComponent<TweenPosition>();
    }

    void Start()
    {
        if (hasTweenMove)
        {
            transform.localPosition = new Vector3(0, 5000, 0);
        }
    }

    // 初始化指引
    public void InitHand(string stepId, bool isShowHand = true)
    {
        // Empty or unknown step ids are logged and nothing is changed.
        if (string.IsNullOrEmpty(stepId) || !DataSingleton<TeachMgr>.instance.IdDataDic.ContainsKey(stepId))
        {
            Debuger.LogError("Step id error");
            return;
        }
        if (!isShowHand)
        {
            // Destroy takes effect at the end of the frame, so OnCreateHand below can still toggle
            // these objects.
            Destroy(handObject.gameObject);
            Destroy(teachRingObject.gameObject);
        }

        OnCreateHand(stepId);

        // Points the PanelDepthOffset at the nearest parent UIPanel with an offset of 1.
        PanelDepthOffset panelDepthOffset = GetComponent<PanelDepthOffset>();
        panelDepthOffset.orgPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        panelDepthOffset.offset = 1;
		// The angle setting must parse as a float, or float.Parse throws before the tips are set.
		float angle = float.Parse(DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.angle.ToString()));

        string needPic = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.needPic.ToString());
        bool isNeedHead = false;
        if (needPic == "1" || needPic == "2")
        {
            isNeedHead = true;
        }
        // 提示tips
        string strTips = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.tips.ToString());
        // The wrap width defaults to 9 counted characters when tipSize is empty.
        string tSize = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.tipSize);
        int baseTipSize = 9;
        if (!string.IsNullOrEmpty(tSize))
        {
            baseTipSize = int.Parse(tSize);
        }
        if(string.IsNullOrEmpty(strTips))
        {
            tips.text = string.Empty;
            tips.alpha = 0;
        }
        else
        {
            tips.text = AddTextLine(strTips, baseTipSize);
            tips.alpha = 1;
        }

        string strTipPos = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.tipPosition.ToString());
        // tipPosition is read as "x,y,z", and fewer than three comma-separated numbers makes this
        // throw. Example: "10,-40,0" puts the tip at (10, -40, 0).
        float x = float.Parse(strTipPos.Split(',')[0]);
        float y = float.Parse(strTipPos.Split(',')[1]);
        float z = float.Parse(strTipPos.Split(',')[2]);
        Vector3 pos = new Vector3(x,y,z);
        tipPos.localPosition = pos;

        handPos.localEulerAngles = new Vector3(0, 0, angle);
        // 是否有头像
        if (isNeedHead)
        {
            head.alpha = 1;
        }
        else
        {
            head.alpha = 0;
        }
        transform.localScale = Vector3.one;
        NGUITools.SetLayer(gameObject, transform.parent.gameObject.layer);
    }

    void OnCreateHand(string stepId)
    {
        string needPic = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.needPic);
        // needPic "2" uses the right tip, and any other value, including empty, uses the left one.
        // needPic "1" or "2" also makes the init methods show the head picture.
        if (needPic == "2")
        {
            isLeftOrRight = false;
            NGUITools.SetActive(leftTip.gameObject, false);
            realTip = rightTip;
        }
        else
        {
            isLeftOrRight = true;
            NGUITools.SetActive(rightTip.gameObject, false);
            realTip = leftTip;
        }
        tips = realTip.GetComponent<UILabel>();
        // Expects a child named Texture under the chosen tip that holds the head UITexture.
        head = realTip.Find("Texture").GetComponent<UITexture>();
        bool isNotForce = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.isNotForce) == "1" ? true : false;
        // isNotForce "1" hides the hand and shows the ring; any other value shows the hand and
        // hides the ring.
        if (isNotForce)
        {
            SetHandActive(false);
            NGUITools.SetActive(teachRingObject.gameObject, true);
        }
        else
        {
            SetHandActive(true);
            NGUITools.SetActive(teachRingObject.gameObject, false);
        }
    }

    void SetHandActive(bool isActive)
    {
        NGUITools.SetActive(handObject.gameObject, isActive);
    }

    // 初始化指引
    public void InitOnlyHand(float angle,Transform target)
    {
        tipPos.gameObject.SetActive(false);
        // Reparents the pointer to the target and centres it there with unit scale, whatever its
        // previous parent was.
        transform.parent = target;
        handPos.localEulerAngles = new Vector3(0, 0, angle);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        NGUITools.SetLayer(gameObject, target.gameObject.layer);
        PanelDepthOffset anelDepthOffset = GetComponent<PanelDepthOffset>();
        anelDepthOffset.orgPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        anelDepthOffset.offset = 1;
    }

    public void InitGUIButtonHand(Transform target, TeachButtonData teachButtonData,string stepID)
    {
        OnCreateHand(stepID);
        curStepId = stepID;
        transform.parent = target;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        bool isShowRing = teachButtonData.isShowRing;
        string needPic = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.needPic);
        // With isShowRing false, both ring objects are hidden, overriding the ring choice
        // OnCreateHand made.
        if (!isShowRing)
        {
            NGUITools.SetActive(teachRingObject.gameObject, false);
            NGUITools.SetActive(handRing.gameObject, false);
        }



        if (needPic == "1" || needPic == "2")
        {
            // Here the head is toggled through enabled, while InitHand uses alpha.
            head.enabled = true;
        }
        else
        {
            head.enabled = false;
        }
        handPos.localEulerAngles = new Vector3(0, 0, teachButtonData.angle);
        handPos.localPosition = teachButtonData.fingerPosition;

        tipPos.localPosition = teachButtonData.tipPosition;

        string strTips = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.tips.ToString());
        string tSize = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.tipSize);
        int baseTipSize = 9;
        if (!string.IsNullOrEmpty(tSize))
        {
            baseTipSize = int.Parse(tSize);
        }
        if (string.IsNullOrEmpty(strTips))
        {
            tips.text = string.Empty;
            tips.alpha = 0;
        }
        else
        {
            tips.text = AddTextLine(strTips, baseTipSize);
            tips.alpha = 1;
        }

        bool isNotForce = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.isNotForce) == "1" ? true : false;
        // The slide-in runs only for forced steps that have tip text.
        if (!string.IsNullOrEmpty(tips.text) && !isNotForce)
        {
            SetTweenPositionFrom(tipPos, teachButtonData.tipPosition);
        }

        NGUITools.SetLayer(gameObject, target.gameObject.layer);
    }

    /// <summary>
    /// Counts characters outside square brackets; '[' and ']' and everything between them are not
    /// counted, so NGUI colour codes such as [ff0000] add no width. Once the count has reached
    /// length, the next counted character gets a newline in front of it and the count restarts at
    /// zero. Example with length 3: "abcdef" counts a, b and c, then at d inserts a newline, giving
    /// "abc\ndef".
    /// </summary>
    string AddTextLine(string text, int length)
    {
        char[] chars = text.ToCharArray();
        List<char> listChar = new List<char>();
        bool isInBracket = false;
        int curtLength = 0;
        for (int index = 0; index < chars.Length; index++)
        {
            bool hasAdd = false;
            char addChar = chars[index];
            if (addChar == '[')
            {
                isInBracket = true;
                hasAdd = true;
            }
            if (addChar == ']')
            {
                isInBracket = false;
                hasAdd = true;
            }
            if (!isInBracket && !hasAdd)
            {
                if (curtLength < length)
                {
                    curtLength++;
                }
                else
                {
                    curtLength = 0;
                    listChar.Add('\n');
                }
            }
            listChar.Add(chars[index]);
        }
        return new string(listChar.ToArray()); ;
    }

    // 提示信息缓动
    void MoveTips(Vector3 targetPosition)
    {
        // Places the tip 2000 units off toward moveDirector (down for any value other than left,
        // right or up). iTween then brings it back to targetPosition over 0.5 seconds, ignoring
        // the time scale.
        Vector3 moveToPos = targetPosition;

        if (moveDirector == TeachHandMoveDirector.left)
        {
            moveToPos += new Vector3(-2000, 0, 0);
        }
        else if (moveDirector == TeachHandMoveDirector.right)
        {
            moveToPos += new Vector3(2000, 0, 0);
        }
        else if (moveDirector == TeachHandMoveDirector.up)
        {
            moveToPos += new Vector3(0, 2000, 0);
        }
        else
        {
            moveToPos += new Vector3(0, -2000, 0);
        }
        tipPos.localPosition = moveToPos;
        iTween.MoveTo(
            tipPos.gameObject,
            iTween.Hash(
            "position", targetPosition, 
            "islocal", true,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInBounce,
            "ignoretimescale", true));
    }

    void SetTweenPositionFrom(Transform tipPos, Vector3 targetTipPosition)
    {
        // A zero tip position means no slide: the pointer is centred on its parent and no tween
        // runs.
        if (targetTipPosition == Vector3.zero)
        {
            transform.localPosition = Vector3.zero;
            return;
        }
        hasTweenMove = true;
        Camera cam = transform.GetComponentInParent<Camera>();
        Vector3 worldPos = transform.parent.TransformPoint(targetTipPosition);
        // The tip's viewport position decides the entry side: the axis farther from the centre at
        // 0.5 wins, and the side of the centre picks the sign. Example: viewport (0.1, 0.6) is 0.4
        // off in x and 0.1 in y, so the tween starts from x = -2000.
        Vector3 viewPosition = cam.WorldToViewportPoint(worldPos);
        bool xIsleft = viewPosition.x < 0.5f;
        bool yIsUp = viewPosition.y > 0.5f;

        bool xYMove = Mathf.Abs(Mathf.Abs(viewPosition.x) - 0.5f) > Mathf.Abs(Mathf.Abs(viewPosition.y) - 0.5f);

        Vector3 from = new Vector3(0, 0, 0);
        if (xYMove)
        {
            if (xIsleft)
            {
                from.x = -2000;
            }
            else
            {
                from.x = 2000;
            }
        }
        else
        {
            if (yIsUp)
            {
                from.y = 1000;
            }
            else
            {
                from.y = -1000;
            }
        }
        tweenPosition.from = from;
        // Only this step overrides the tween's end point; other steps keep the to value already
        // set on the TweenPosition.
        if (curStepId == "guideCastellan_5")
        {
            tweenPosition.to = new Vector3(280, 0, 0);
        }

        tweenPosition.PlayForward();
    }
}
