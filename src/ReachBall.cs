/*
 * Two loading helpers each shrink the loading label to half scale, show the localized loading
 * text, then load a fixed scene: "FirstLevel" or "Level2.1".
 */
using UnityEngine;

public class ReachBall : MonoBehaviour {

	public UILabel LoadingLable;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LoadFistScence()
	{
		LoadingLable.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
		LoadingLable.text = DataSingleton<LocalizationMgr>.instance.GetValue("游戏正在加载中...");
		Application.LoadLevel("FirstLevel");
	}
	void LoadStartGame()
	{
		LoadingLable.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
		LoadingLable.text = DataSingleton<LocalizationMgr>.instance.GetValue("游戏正在加载中...");
		Application.LoadLevel("Level2.1");
	}
}
