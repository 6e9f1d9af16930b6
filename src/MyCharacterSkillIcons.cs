/*
 * Places skill icons as children of this object in rows and shows a tooltip for a clicked icon.
 * AddIcon uses the running count both to place the next icon and to number it from 1, and Clear
 * resets that count.
 */
using UnityEngine;
using System.Collections.Generic;

// スキルアイコンを並べるコンポーネント
public class MyCharacterSkillIcons : MonoBehaviour
{
	public int offset = 39;
	public int maxLineCount;
	public int textureSize;
	public TextAnchor alignment = TextAnchor.UpperRight;
	public GameObject prefab;
	int character_;
	int count_;

	void Start()
	{
	}

	void Clear()
	{
		// Destroy takes effect at the end of the frame, so childCount and the indexes stay stable
		// while the loop runs.
		for (int i = 0; i < transform.childCount; ++i)
			GameObject.Destroy(transform.GetChild(i).gameObject);

		count_ = 0;
	}

	void AddIcon(int iconNumber)
	{
		float x, y;

		if (maxLineCount <= 0)
		{
			x = count_ * offset;
			y = 0;
		}
		else
		{
			// With maxLineCount 4 and offset 39, count_ 5 gives x 39 and y -39, because integer
			// division picks the row.
			x = (count_ % maxLineCount) * offset;
			y = -(count_ / maxLineCount) * offset;
		}

		GameObject o = Instantiate(prefab) as GameObject;
		CommonUtil.ChangeLayer(o, gameObject.layer);
		o.transform.parent = transform;
		o.transform.localPosition = new Vector3(x, y, -1);
		o.transform.localScale = Vector3.one;
		o.GetComponent<MyCharacterSkillIcon>().SetIcon(iconNumber, textureSize, count_ + 1);
		count_ = count_ + 1;
	}

	void OnClick(KeyValuePair<Vector3, int> pair)
	{
		Vector3 pos = pair.Key;
		int skillNo = pair.Value;	// 1～
		float size = 37;
		// When textureSize is not above zero, the tooltip size falls back to 37.
		if (textureSize > 0)
			size = textureSize;
		TooltipUI.Show(character_, skillNo, pos.x, pos.y, size, alignment, 0);
	}
}
