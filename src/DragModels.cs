/*
 * Shows a hero model inside NGUI: it adds SpinWithMouse for rotation, loops pose_1 (or idle when
 * there is no pose_1) whenever enabled, and while enabled treats the PlayHeroPos message as a
 * click.
 */
using System;
using UnityEngine;

public class DragModels : UIWidget
{
    AnimationController _anCtr;
    Animation _animation;

    void Awake()
    {
        gameObject.AddComponent<SpinWithMouse>();

        _anCtr = GetComponentInChildren<AnimationController>();
        _animation = _anCtr.animation;
    }

    void Start()
    {

        if (_animation["pose_1"] != null)
        {
            _animation["pose_1"].wrapMode = WrapMode.Loop;
            _animation["pose_2"].wrapMode = WrapMode.Once;
            _animation.Play("pose_1");
        }
    }

    void OnEnable()
    {
        if (_animation["pose_1"] != null)
        {
            _animation["pose_1"].wrapMode = WrapMode.Loop;
            _animation["pose_2"].wrapMode = WrapMode.Once;
            _animation.Play("pose_1");
        }
        else if (_animation["idle"] != null)
        {
            _animation["idle"].wrapMode = WrapMode.Loop;
            _animation.Play("idle");
        }

        Messenger.AddListener("PlayHeroPos", OnClick);
    }

    /// <summary>
    /// A click plays pose_2 once, queues pose_1 to loop again, and broadcasts PlayHeroSound with
    /// the audio name looked up for this model.
    /// </summary>
    public void OnClick()
    {
        if (_animation["pose_1"] != null)
        {
            _animation.Play("pose_2");
            _animation.PlayQueued("pose_1");
            _animation["pose_1"].wrapMode = WrapMode.Loop;
            _animation["pose_2"].wrapMode = WrapMode.Once;
        }

        if (_anCtr != null)
        {
            // Both the (Clone) suffix and the show_ prefix are removed, so show_X(Clone) becomes X
            // before the lookup.
            string modelName = gameObject.name.Replace("(Clone)", string.Empty).Replace("show_", string.Empty);
            string audioName = DataSingleton<HeroSkinMgr>.instance.GetAudioNameByModelName(modelName);
            Messenger<string>.Broadcast("PlayHeroSound", audioName);
        }
    }

    void OnDisable()
    {
        Messenger.RemoveListener("PlayHeroPos", OnClick);
    }
}
