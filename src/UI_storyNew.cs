/*
 * Story dialogue screen driven by bound data. UIStoryContext holds the talk text, the left and
 * right visibility flags and the two speaker names as EZData properties, and UI_StoryNew hands a
 * fresh context to its view in Awake. GenerateHeroModel replaces a side's 3D model with a hero or
 * monster model. PlayAnimation starts a clip on that model, sampling default poses by hand against
 * unscaled time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIStoryContext : EZData.Context {
    private readonly EZData.Property<string> _privateTalkTextProperty = new EZData.Property<string>();
    public EZData.Property<string> TalkTextProperty { get { return _privateTalkTextProperty; } }
    /// <summary>
    /// Each plain property reads and writes through its Property object, so setting TalkText
    /// changes the value held by TalkTextProperty, which is what a bound view works with.
    /// </summary>
    public string TalkText { get { return TalkTextProperty.GetValue(); } set { TalkTextProperty.SetValue(value); } }

    private readonly EZData.Property<bool> _privateIsShowLeftProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowLeftProperty { get { return _privateIsShowLeftProperty; } }
    public bool IsShowLeft { get { return IsShowLeftProperty.GetValue(); } set { IsShowLeftProperty.SetValue(value); } }

    private readonly EZData.Property<bool> _privateIsShowRightProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowRightProperty { get { return _privateIsShowRightProperty; } }
    public bool IsShowRight { get { return IsShowRightProperty.GetValue(); } set { IsShowRightProperty.SetValue(value); } }

    private readonly EZData.Property<string> _privateLeftNameProperty = new EZData.Property<string>();
    public EZData.Property<string> LeftNameProperty { get { return _privateLeftNameProperty; } }
    public string LeftName { get { return LeftNameProperty.GetValue(); } set { LeftNameProperty.SetValue(value); } }

    private readonly EZData.Property<string> _privateRightNameProperty = new EZData.Property<string>();
    public EZData.Property<string> RightNameProperty { get { return _privateRightNameProperty; } }
    public string RightName { get { return RightNameProperty.GetValue(); } set { RightNameProperty.SetValue(value); } }
}

public class UI_StoryNew : TweenPage {
    public NguiRootContext View;
    public UIStoryContext Context;

    public GameObject modelLeftParent;
    public GameObject modelRightParent;
    private GameObject modelLeft;
    private GameObject modelRight;

    void Awake() {
        // The context is created and given to the view here, so it exists before Start runs.
        Context = new UIStoryContext();
        View.SetContext(Context);
    }

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    ///  生成武将模型
    /// </summary>
    /// <param name="isLeft">true 表示左边武将 false表示右边武将</param>
    /// <param name="modelName"></param>
    public void GenerateHeroModel(bool isLeft, string modelName) {
        GameObject parentObj = isLeft ? modelLeftParent : modelRightParent;
        bool isHero = false;
        // A model name counts as a hero if any HeroSkinMgr entry's model column equals it;
        // otherwise the monster creator is used.
        foreach (Dictionary<string, string> dic in HeroSkinMgr.instance.IdDataDic.Values) {
            if (dic[HeroSkinKey.model.ToString()] == modelName) {
                isHero = true;
            }
        }
        GameObject oldObj = isLeft ? modelLeft : modelRight;
        // The side's previous model is destroyed before the new one is created.
        if (oldObj != null) {
            Destroy(oldObj);
        }
        GameObject obj = null;
        if (isHero) {
            obj = HeroCreator.CreateShowHeroByModelName(modelName, 0, Panel);
        } else {
            obj = MonsterCreator.CreateShowModel(modelName, Panel);
        }
        obj.transform.parent = parentObj.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        if (isLeft) {
            modelLeft = obj;
        } else {
            modelRight = obj;
        }
    }

    /// <summary>
    /// Reads modelLeft/modelRight, which GenerateHeroModel assigns.
    /// </summary>
    public void PlayAnimation(bool isLeft, string animationName) {
        GameObject obj = isLeft ? modelLeft : modelRight;
        Animation anim = obj.GetComponentInChildren<Animation>();
        // With no name, pose_1, or else idle, is looped by manual sampling. A named clip goes
        // straight to Animation.Play and runs on normal game time.
        if (string.IsNullOrEmpty(animationName)) {
            if (anim["pose_1"] != null) {
                anim["pose_1"].wrapMode = WrapMode.Loop;
                this.Play(anim, "pose_1");
            } else {
                anim["idle"].wrapMode = WrapMode.Loop;
                this.Play(anim, "idle");
            }
        } else {
            if (anim[animationName] != null) {
                anim.Play(animationName);
            } else {
                Debuger.LogError("UI Story不存在动画:" + animationName);
            }
        }
    }

    void Play(Animation anim, string animName) {
        // Stopping all coroutines first leaves only one sampling loop running, which also halts a
        // loop started for the other side's model.
        StopAllCoroutines();
        StartCoroutine(PlayAnim_Ienum(anim, animName));
    }

    /// <summary>
    /// Each frame the state is enabled, set to the accumulated time, sampled and disabled again, so
    /// the pose is applied without the Animation component advancing it itself. Time grows by
    /// unscaledDeltaTime, so the pose keeps moving even when Time.timeScale is 0. The loop runs
    /// until the coroutines are stopped.
    /// </summary>
    IEnumerator PlayAnim_Ienum(Animation anim, string animName) {
        float time = 0;
        while (true) {
            anim[animName].enabled = true;
            anim[animName].time = time;
            anim.Sample();
            anim[animName].enabled = false;
            yield return null;
            time += Time.unscaledDeltaTime;
        }
    }
}
