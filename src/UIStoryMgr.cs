using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 剧情对话表: each row is one line of dialogue; the lines of a story share UIStoryid and are
/// played in Order.
/// </summary>
public class UIStoryMgr : DataSingleton<UIStoryMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_UIStory.txt");
	}

	/// <summary>
	/// The rows of story storyId sorted by Order; empty when the story has none.
	/// </summary>
	public List<Dictionary<string, string>> GetUIStoryData(string storyId)
	{
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (Dictionary<string, string> row in IdDataDic.Values)
		{
			string id;
			if (row.TryGetValue(UIStoryKey.UIStoryid.ToString(), out id) && id == storyId)
			{
				rows.Add(row);
			}
		}
		rows.Sort((a, b) => ParseOrder(a).CompareTo(ParseOrder(b)));
		return rows;
	}

	private static int ParseOrder(Dictionary<string, string> row)
	{
		string order;
		int n;
		return row.TryGetValue(UIStoryKey.Order.ToString(), out order) && int.TryParse(order, out n) ? n : 0;
	}
}
