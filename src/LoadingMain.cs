/*
 * Holds inspector references for a loading screen's panels, dots, character card and skill icons,
 * and stores itself as the static instance in Awake. Start and Update do nothing.
 */
using UnityEngine;

public class LoadingMain : MonoBehaviour
{
	private static LoadingMain instance_;

	private static string nextLevelName_;

	public UIPanel panel1;

	public UIPanel panel2;

	public UISprite textSprite;

	public UITexture texture1;

	public UITexture texture2;

	public UISprite[] dotsSprite;

	public UISprite[] dotsSprite2;

	public GameObject prefab;

	public UIImageGauge grade;

	public UITexture characterTexture;

	public UILabel characterName;

	public UILabel characterType;

	public UILabel getTypeLabel;

	public MyCharacterSkillIcons skills;

	private float remainTime_;

	private void Awake()
	{
		instance_ = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
