using UnityEngine;


/// <summary>
/// Plays the "s_attack1" clip once on the first Animation found in the children.
/// </summary>
public class ShowAnimation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        Animation ani = gameObject.GetComponentInChildren<Animation>();
        AnimationState ass = ani["s_attack1"];
        // Forces a single play so the clip does not keep looping from its imported wrap mode.
        ass.wrapMode = WrapMode.Once;
        ani.Play("s_attack1");
    }

}
