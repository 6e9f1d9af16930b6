/*
 * Typewriter effect for an NGUI UILabel. Start takes the label's text and empties the label. One
 * coroutine then writes the text back one piece every 0.1 s with a trailing underscore. A second
 * coroutine blinks an underscore cursor every 0.3 s until the first clears the Jeep flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 解释动画
/// 只能在NGUI文本
/// </summary>
public class PlayUILable : MonoBehaviour 
{
	//闪动光标
	bool Jeep = true;
	//动画时间
	public float LableWaitTime;

	//动画时间
	public float MouseWaitTime;

	//当前播放信息
	string Contents = string.Empty;
	//NGUI文字
	UILabel lable;

	// Use this for initialization
	void Start () 
	{
		//NGUI文字
		lable = gameObject.GetComponent<UILabel>();
		// Nothing runs when the object has no UILabel or its text is empty.
		if (lable != null && !string.IsNullOrEmpty(lable.text))
		{
			Contents = lable.text;
			lable.text = string.Empty;
			//等待文字出来开始播放
			StartCoroutine(SetTalkConten(Contents));
			//等待一点时间后开始闪烁鼠标
			StartCoroutine(BeginJeep());
		}

	}

    /// <summary>
    /// 开始闪烁光标
    /// </summary>
    /// <returns></returns>
	IEnumerator BeginJeep()
	{
		yield return new WaitForSeconds(MouseWaitTime);

		//闪动鼠标
		float JeepTime = Time.realtimeSinceStartup;
		while(Jeep)
		{
			if(Time.realtimeSinceStartup - JeepTime > 0.3f)
			{
				JeepTime = Time.realtimeSinceStartup;
				// The cursor toggles by presence, and Replace strips every underscore in the
				// label, including any in the text itself.
				if(lable.text.Contains("_"))
				{
					lable.text = lable.text.Replace("_",string.Empty);
				}else
				{
					lable.text = lable.text + "_";
				}
			}
			yield return null;
		}
		lable.text = lable.text.Replace("_",string.Empty);
	}

	// Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 解析帮助问题
    /// </summary>
    /// <param name="TalkContent"></param>
    /// <returns></returns>
	IEnumerator SetTalkConten(string TalkContent)
	{
		yield return new WaitForSeconds(LableWaitTime);
		float beginT = Time.realtimeSinceStartup;

		//字节长度
		int TaskLenght = Tools.GetListStrByStr(TalkContent).Count;
		//实际内容
		string Contents = string.Empty;
		
		int CurrentTaskLenght = TaskLenght;
		lable.text = string.Empty;
		while(CurrentTaskLenght > 0)
		{
			//按字输出或者按句输出效果
			if (Time.realtimeSinceStartup - beginT > 0.1f)
			{
				beginT = Time.realtimeSinceStartup;
				//逐字输出
				Contents += Tools.GetListStrByStr(TalkContent)[TaskLenght - CurrentTaskLenght];
				lable.text = Contents + "_";
				CurrentTaskLenght--;
			}
			yield return null;
		}
		lable.text = Contents;
		// Clearing Jeep ends the blink loop, which then strips the last cursor.
		Jeep = false;
	}
}
