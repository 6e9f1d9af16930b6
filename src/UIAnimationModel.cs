/*
 * Serializable banner texts and durations for level start, success and failure. The start and
 * success entries have default values. The failure duration is hidden from the Inspector and
 * defaults to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class UIAnimationModel
{
    public string GameStartContent = "消灭所有敌人";
    public float GameStartTime = 3f;
    public string GameSuccessContent = "恭喜过关";
    public float GameSuccessTime = 2f;
    public string GameFailContent = "你太搓了，赶紧充值";
    [HideInInspector]
    public float GameFailTime;
}
