/*
 * Shows a character's name and a colored grade tag in a chat line. SetCharacter returns a fixed
 * width of 183, which ChatListItem adds to its row offset.
 */
using UnityEngine;

public class ChatCharacter : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel gradeLabel;
	
	int character_ = 0;
	
	void Awake()
	{
	}
	
	void OnClick()
	{
		if (!CommonUtil.InInLobby())
			return;
	}
	
	public float SetCharacter(int character)
	{
		character_ = character;
		nameLabel.text = CharacterDataManager.GetCharacterName(character);
		gradeLabel.text= GetGradeText(CharacterDataManager.GetCharacterGrade(character));
		return 183f;
	}
	
	/// <summary>
	/// Prefixes an NGUI color tag chosen by grade, so grade 3 gives "[73CCFF]x3". Grades outside 1
	/// to 6 get no tag, as in "x0".
	/// </summary>
	public string GetGradeText(int grade)
	{
		string gradeColor = string.Empty;
		switch (grade)
		{
		case 1:
			gradeColor = "[FFFFFF]";
			break;
		case 2:
			gradeColor = "[91D723]";
			break;
		case 3:
			gradeColor = "[73CCFF]";
			break;
		case 4:
			gradeColor = "[D565FF]";
			break;
		case 5:
			gradeColor = "[FF5959]";
			break;
		case 6:
			gradeColor = "[FF9600]";
			break;
		}
		
		return gradeColor + "x" + grade;
	}
}
