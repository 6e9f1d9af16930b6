/*
 * A scene helper whose on-screen buttons spawn the model named heroName under this object and play
 * animName on it.
 */
using UnityEngine;

public class HeroSceneMgr : MonoBehaviour {

    GameObject heroModel;

    public string heroName = "iceking0A";
    public string animName = "s_attack2";


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnGUI()
    {
        if (GUILayout.Button("Create Hero"))
        {
            Debuger.Log("Create Hero");
            CreateHero();
        }

        if (GUILayout.Button("Play Anim"))
        {
            PlayAnim();
        }
    }

    void CreateHero()
    {
        // Only one model exists at a time, so the previous one is destroyed first.
        if (heroModel != null)
        {
            Destroy(heroModel);
        }
        heroModel = HeroCreator.CreateShowHeroByModelNameWithScript(heroName);
        // Parenting the model and then zeroing its local position and rotation places it exactly
        // at this object's pivot.
        heroModel.transform.parent = transform;
        heroModel.transform.localPosition = Vector3.zero;
        heroModel.transform.localRotation = Quaternion.identity;
    }

    void PlayAnim()
    {
        if (heroModel == null)
        {
            return;
        }
        // Assumes the model has an AnimationController somewhere in its children.
        AnimationController animationController = heroModel.GetComponentInChildren<AnimationController>();
        animationController.Play(animName);
    }
}
