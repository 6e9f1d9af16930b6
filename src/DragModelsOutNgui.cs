/*
 * Hero model in the 3D scene that reacts to taps and run messages outside NGUI. FingerGestures
 * taps are ignored unless the lobby is active; otherwise a physics raycast from the main camera
 * decides whether this model was hit. RunToLeft, RunToRight and StopRun carry a GameObject and
 * affect this model only when that object is its parent. Subscriptions are made in Awake and
 * removed in OnDestroy, so they stay active while the object is disabled.
 */
using System;
using UnityEngine;

public class DragModelsOutNgui : MonoBehaviour
{
    AnimationController _anCtr;
    Animation _animation;

    private Camera mainCam;

    void Awake()
    {
        FingerGestures.OnGestureEvent += OnGestureEvent;

        mainCam = Camera.main.camera;
        _anCtr = GetComponentInChildren<AnimationController>();
        _animation = _anCtr.animation;

        Messenger<GameObject>.AddListener("RunToLeft", RunToLeft);
        Messenger<GameObject>.AddListener("RunToRight", RunToRight);
        Messenger<GameObject>.AddListener("StopRun", StopRun);
    }
    void OnEnable()
    {
        if (_animation["pose_1"] != null)
        {
            _animation["pose_1"].wrapMode = WrapMode.Loop;
            _animation["pose_2"].wrapMode = WrapMode.Once;
            _animation.Play("pose_1");
        }
        else
        {
            _animation["idle"].wrapMode = WrapMode.Loop;
            _animation.Play("idle");
        }
    }

    void OnDestroy()
    {
        FingerGestures.OnGestureEvent -= OnGestureEvent;
        Messenger<GameObject>.RemoveListener("RunToLeft", RunToLeft);
        Messenger<GameObject>.RemoveListener("RunToRight", RunToRight);
        Messenger<GameObject>.RemoveListener("StopRun", StopRun);
    }

    void OnGestureEvent(Gesture gesture)
    {
        if (gesture is TapGesture)
        {
            OnTap((TapGesture)gesture);
        }
    }

    void OnTap(TapGesture gesture)
    {
        if(!MonoSingleton<MainPageMgr>.instance.IsInLobby())
        {
            return;
        }
        
        Ray ray = mainCam.ScreenPointToRay(gesture.Position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // Only a collider on this same GameObject counts; a hit on a child or on any other
            // object is ignored.
            if (hit.collider.gameObject == this.gameObject)
            {
                OnClick();
            }
        }

    }

    private void OnClick()
    {
        if (_animation["pose_1"] != null)
        {
            _animation.Play("pose_2");
            
            _animation.PlayQueued("pose_1");
            _animation["pose_1"].wrapMode = WrapMode.Loop;
            _animation["pose_2"].wrapMode = WrapMode.Once;
        }
        else
        {
            _animation["idle"].wrapMode = WrapMode.Loop;
            _animation.Play("idle");
        }

        if (_anCtr != null)
        {
            // Unlike DragModels, only (Clone) is removed, and the model name itself is broadcast
            // as the sound name.
            string modelName = gameObject.name.Replace("(Clone)", string.Empty);
    
            Messenger<string>.Broadcast("PlayHeroSound", modelName);
        }
    }

    public void RunToLeft(GameObject targetObj)
    {
        if (targetObj == transform.parent.gameObject)
        {
            _animation.CrossFade("run");
            _animation["run"].wrapMode = WrapMode.Loop;
        }
    }

    public void RunToRight(GameObject targetObj)
    {
        // Both directions play the same looping run animation.
        RunToLeft(targetObj);
    }

    public void StopRun(GameObject targetObj)
    {
        if (targetObj == transform.parent.gameObject)
        {
            // Running OnEnable again restores the default pose or the idle loop.
            OnEnable();
        }
    }
}
