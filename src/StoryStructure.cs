/*
 * Serializable dialogue line: role name, text, model name with a scale that defaults to 1, an
 * animation name and a DirctionType.
 */
using UnityEngine;
using System;

[Serializable]
public class StoryStructure
{
	public string roleName;
	public string TalkContent;
	public string modelName;
	public float modelScale = 1f;
	public string animationName;
	public DirctionType dirctionType;
}
