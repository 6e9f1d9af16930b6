/*
 * Named, ordered list of cutscene steps, with a one-time flag and a message sent to eventObject
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MovieCameraGroup
{
    [HideInInspector]
    public bool isFinished;
    public bool IsOneTime;
    public string animationName;
    public List<MovieCameraData> cameraDatas;
    public GameObject eventObject;
    public string eventName;
}
