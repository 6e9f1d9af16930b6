/*
 * Drives a two-sided story dialogue screen. Each speaker, left and right, has a speech bubble, a
 * name label, a tween that slides the portrait in or out, and a parent object holding a 3D model.
 * Awake hides the panel, the dark background and the click collider, and caches child objects by
 * path. Callers create models with GenerateRoleModel, then show text, names and tweens, and push
 * the inactive speaker back with BlackHeroModel. Clicks are reported through the UIStoryClick
 * message carrying storyName.
 */
using UnityEngine;

public class UI_Story : MonoBehaviour {
    public string storyName;

    public UISprite leftPop;
    public UILabel leftLabel;

    public UISprite rightPop;
    public UILabel rightLabel;

    public UIPlayTween leftRoleTween;
    public UIPlayTween rightRoleTween;

    private UIPanel uiPanel;
    public UIPanel darkPanel;

    public GameObject modelLeftParent;
    public GameObject modelRightParent;
    private GameObject modelLeft;
    private GameObject modelRight;

    public UILabel nameLeft;
    public UILabel nameRight;

    void Awake() {
        uiPanel = GetComponent<UIPanel>();
        ShowPanel(false);
        //dark隐藏
        Backgrounds = transform.FindChild("DarkPanel/dark").gameObject;
        Backgrounds.GetComponent<UISprite>().enabled = false;
        GameObject eventObj = transform.FindChild("clickEvent").gameObject;
        clickCollider = eventObj.GetComponent<BoxCollider>();
        clickCollider.enabled = false;
        DownBanner = transform.FindChild("Bottom/DownBanner").gameObject;
        DownInnerBanner = transform.FindChild("DownInnerBanner").gameObject;
        LeftRole = transform.FindChild("Left/LeftRole").gameObject;
        LeftTalk = transform.FindChild("Bottom/LeftTalk").gameObject;
        UpBanner = transform.FindChild("UpBanner").gameObject;
        eventObj = transform.FindChild("clickEvent").gameObject;

        RightRole = transform.FindChild("Right/RightRole").gameObject;
        RightTalk = transform.FindChild("Bottom/RightTalk").gameObject;
        nameLeft.gameObject.SetActive(false);
        nameRight.gameObject.SetActive(false);
    }
    #region view interface
    public void OnClickBlack() {
        // Sends this screen's storyName with the click so listeners can tell which story it came
        // from.
        Messenger<string>.Broadcast("UIStoryClick", storyName);
    }

    public void ShowText(bool isLeft, string content) {
        // Both bubbles are hidden first, so only one side shows text at a time.
        HideText();
        if (isLeft) {
            leftPop.enabled = true;
            leftLabel.enabled = true;
            leftLabel.text = content;
        } else {
            rightPop.enabled = true;
            rightLabel.enabled = true;
            rightLabel.text = content;
        }
    }

    public void HideText() {
        leftPop.enabled = false;
        leftLabel.enabled = false;
        rightPop.enabled = false;
        rightLabel.enabled = false;
    }

    public string GetModelName(bool isLeft) {
        GameObject obj = isLeft ? modelLeft : modelRight;
        if(obj != null) {
            return obj.name;
        }
        // Returns an empty string when no model was generated for that side.
        return string.Empty;
    }

    public void BringInRole(bool isLeft, bool isBringIn) {
        UIPlayTween tween = isLeft ? leftRoleTween : rightRoleTween;
        TweenPosition pos = tween.GetComponent<TweenPosition>();
        // Bringing a role in takes 0.25 seconds and brings its model forward; bringing it out uses
        // 0.01 seconds, so the role leaves almost at once.
        if (isBringIn) {
            pos.duration = 0.25f;
            BlackHeroModel(isLeft, false);
        } else {
            pos.duration = 0.01f;
        }
        tween.Play(isBringIn);
    }

    public void BringOutAllRole() {
        BringInRole(true, false);
        BringInRole(false, false);
    }
    #endregion

    public void ShowPanel(bool isEnable) {
        uiPanel.enabled = isEnable;
    }

    public void BlackHeroModel(bool isLeft, bool isBlack) {
        GameObject parentObj = isLeft ? modelLeftParent : modelRightParent;
        UILabel name = isLeft ? nameLeft : nameRight;
        // Does nothing when the side has no model parent or no model under it.
        if(parentObj == null || parentObj.transform.childCount == 0) {
            return;
        }
        if(isBlack) {
            NGUITools.SetActive(name.gameObject, false);
            // Inactive speaker: the name is hidden, the model parent moves to z 2000 and the
            // particle queue offset becomes -1. The active speaker sits at z 500 with offset 1.
            parentObj.transform.localPosition = new Vector3(0.0f, 0.0f, 2000.0f);
            parentObj.GetComponentInChildren<NguiParticle>().offsetQueue = -1;
        } else {
            NGUITools.SetActive(name.gameObject, true);
            parentObj.transform.localPosition = new Vector3(0.0f, 0.0f, 500.0f);
            parentObj.GetComponentInChildren<NguiParticle>().offsetQueue = 1;
        }
    }

    public GameObject DownBanner;
    public GameObject DownInnerBanner;
    

    public GameObject LeftRole;
    public GameObject LeftTalk;
    public GameObject UpBanner;


    public GameObject RightTalk;
    public GameObject RightRole;

    public BoxCollider clickCollider;

    public GameObject Backgrounds;

    //创建角色模型
    public void GenerateRoleModel(bool isLeft, string modelName, float ModelScale)
    {
        GameObject parentObj = isLeft ? modelLeftParent : modelRightParent;
        GameObject obj = null;
        // Only the first child is checked. A model with the same name is reused; otherwise it is
        // removed with DestroyImmediate, so the parent is empty at once instead of at the end of
        // the frame.
        if (parentObj.transform.childCount > 0) {
            if (parentObj.transform.GetChild(0).name == modelName) {
                obj = parentObj.transform.GetChild(0).gameObject;
            } else {
                DestroyImmediate(parentObj.transform.GetChild(0).gameObject);
            }
        }

        if (obj  ==  null )
        {
            // Hero models are tried first, then monster models. If both creators return null, the
            // error is logged and any replaced model is already gone.
            obj = HeroCreator.CreateShowHeroByModelName(modelName,0,darkPanel);
            if (obj == null)
            {
             
                 obj = MonsterCreator.CreateShowModel(modelName, darkPanel);
            }
            if (obj == null)
            {
                Debuger.LogError("UI_STORY角色模型不存在：" + modelName);
                return;
            }
        }
       
        // The model takes this panel's layer and is named after modelName, so the reuse check
        // above matches it on the next call with the same name.
        obj.tag = "Untagged";
        NGUITools.SetLayer(obj, gameObject.layer);
        obj.name = modelName;
      obj.transform.parent = parentObj.transform;
      obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one * ModelScale;
        obj.transform.localRotation = Quaternion.identity;

        if (isLeft) modelLeft = obj;  else modelRight = obj;
        SkinnedMeshRenderer[] smrs = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer smr in smrs)
            foreach (Material m in smr.renderer.materials) m.shader = Shader.Find("Monster/MonsterShader_Alpha");
        AnimationScaleZero asz = obj.GetComponent<AnimationScaleZero>();
        // PlayAnimation reaches the clips through AnimationScaleZero, so the component is added
        // when missing before the default pose starts.
        if (asz == null) asz = obj.AddComponent<AnimationScaleZero>();
        PlayAnimation(isLeft);
    }

  

    public void PlayAnimation(bool isLeft, string animationName = "") {
        GameObject parentObj = isLeft ? modelLeftParent : modelRightParent;
        if(parentObj.transform.childCount == 0) {
            return;
        }
        AnimationScaleZero asz = parentObj.GetComponentInChildren<AnimationScaleZero>();
        if(asz == null) {
            return;
        }
        Animation anim = asz._animation;
        if(anim == null) {
            return;
        }
        // With no name, pose_1 loops if that clip exists, and otherwise idle loops. A named clip
        // is played through AnimationScaleZero, or is only logged when absent.
        if (string.IsNullOrEmpty(animationName)) {
            if (anim["pose_1"] != null) {
                anim["pose_1"].wrapMode = WrapMode.Loop;
                asz.Play("pose_1");
            }
            else {
                anim["idle"].wrapMode = WrapMode.Loop;
                asz.Play("idle");
            }
        } else {
            if (anim[animationName] != null) {
                asz.Play(animationName);
            } else {
                Debuger.LogError("UI Story不存在动画:" + animationName);
            }
        }
    }

    public void SetRoleName(bool isLeft, string roleName) {
        UILabel name = isLeft ? nameLeft : nameRight;
        name.text = roleName;
        // Only the speaking side's name label stays visible.
        if(isLeft) {
            nameLeft.gameObject.SetActive(true);
            nameRight.gameObject.SetActive(false);
        } else {
            nameLeft.gameObject.SetActive(false);
            nameRight.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Works like BringInRole but with a 0.5-second entry, and it leaves the model's position and
    /// name label unchanged.
    /// </summary>
    public void BringRoleTween(bool isLeft, bool isIn) {
        UIPlayTween tween = isLeft ? leftRoleTween : rightRoleTween;
        TweenPosition pos = tween.GetComponent<TweenPosition>();
        if(isIn) {
            pos.duration = 0.5f;
        } else {
            pos.duration = 0.01f;
        }
        tween.Play(isIn);
    }

    public void DestroyRoles() {
        if(modelLeft != null) {
            Destroy(modelLeft);
        }
        if(modelRight != null) {
            Destroy(modelRight);
        }
    }
}
