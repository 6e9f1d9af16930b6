/*
 * Keeps track of which of two cameras is active: the main camera, taken from Camera.main in Awake,
 * and the movie camera for cutscenes. When a movie camera is set, it copies the main camera's far
 * clip plane, field of view and culling mask, sits one depth above it and starts disabled.
 * EnableMovieCamera switches between the two cameras. ShakeCamera moves shakeParent through iTween
 * while IsShake is raised, and Update keeps the audio listener on whichever camera is current.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : MonoSingleton<CameraManager>
{
    public bool IsShake = false;
    public float IsShakeTime = 0;
    public Camera movieCamera;//过场动画
    public Camera mainCamera;
    private Camera currentCamera;
    public GameObject shakeParent;
    public AudioListener audioListener;
    /// <summary>
    /// 当前摄像机
    /// </summary>
    public Camera CurrentCamera
    {
        get { return currentCamera; }
    }

    #region MonoBehaviour callback
    void Awake()
    {
        mainCamera = Camera.main.camera;
        currentCamera = mainCamera;
        if (movieCamera != null)
        {
            movieCamera.farClipPlane = mainCamera.farClipPlane;
            movieCamera.fieldOfView = mainCamera.fieldOfView;
            movieCamera.cullingMask = mainCamera.cullingMask;
            movieCamera.depth = mainCamera.depth + 1;
            movieCamera.enabled = false;
        }
        MonoSingleton<LevelManager>.instance.areaFieldView = mainCamera.fieldOfView;
    }

    public void EnableMovieCamera(bool isEnable)
    {
        movieCamera.enabled = isEnable;
        mainCamera.enabled = !isEnable;
        if (isEnable)
        {
            currentCamera = movieCamera;
        }
        else
        {
            currentCamera = mainCamera;
        }
    }
    /// <summary>
    /// 摄象机震动
    /// </summary>
    public void ShakeCamera(System.Collections.Hashtable hash)
    {
        iTween.Stop(shakeParent);
        IsShake = true;
        // Stopping by name before restarting resets the IsShakeTime countdown, so with overlapping
        // shakes IsShake is cleared only after the last one's wait.
        StopCoroutine("UpdateShakeState");
        StartCoroutine("UpdateShakeState");
        iTween.ShakePosition(shakeParent, hash);
    }

    IEnumerator UpdateShakeState()
    {
        yield return new WaitForSeconds(IsShakeTime);
        IsShake = false;
    }

    /// <summary>
    /// 释放内存
    /// </summary>
    protected override void OnRelease()
    {

    }
    #endregion
    void Update()
    {
        audioListener.transform.position = CurrentCamera.transform.position;
    }
}
