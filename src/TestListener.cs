using UnityEngine;

/// <summary>
/// 按钮首次按下监听脚本
/// </summary>
public class TestListener : MonoBehaviour {
    private float DetalTime;
    private bool Ons=true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (Ons)
        {
            DetalTime += Time.deltaTime;
            if (DetalTime >= 10)
            {
                GameObject go = GameObject.Find("UI Root (3D)/Panel/Button123");
                UIEventListener.Get(go).onClick = ButtonClicks;
                Ons = false;
            }
        }
	}

    void ButtonClicks(GameObject button)
    {
        Debuger.Log("点击按钮的名称："+button.name);
    }
}
