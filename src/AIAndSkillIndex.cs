/*
 * Serializable pair of an AI reference and a skill index.
 */
using UnityEngine;

[System.Serializable]
public class AIAndSkillIndex
{
	public AI CurrentAI;
	public int skillIndex;

}
