/*
 * Plays a short toss motion on start. iTween lifts the object 3 units over 0.5 s, then a second
 * tween carries it over another 0.5 s to 3 units along z from its starting point, back at the
 * starting height. During the first second, Update keeps slerping the rotation toward a half turn
 * about x beyond the current one, so the object keeps tumbling. cont makes the second tween start
 * only once.
 */
using UnityEngine;

public class MoveTest : MonoBehaviour
{
    private float TempTime;
    private Vector3 po;
    private bool cont = true;

    private void Start()
    {
        po = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
        iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "position", po + new Vector3 (0, 3, 0), "easetype",iTween.EaseType.linear, "ignoretimescale", false));
        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, gameObject.transform.rotation * Quaternion.Euler(360, 0, 0),TempTime);
    }

    private void Update()
    {
        TempTime = TempTime + Time.deltaTime;
        if (TempTime <=1)
        {
            gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, gameObject.transform.rotation * Quaternion.Euler(180, 0, 0), Time.deltaTime*6);
        }
        if (TempTime >=0.5&& cont)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "position", po + new Vector3(0, 0, 3), "easetype", iTween.EaseType.linear, "ignoretimescale", false));
            cont = false;
        }
    }
}
