/*
 * Serializable request record whose state starts as inQueue until something changes it.
 */
using UnityEngine;
using System;

[Serializable]
public class RequestPack
{
    public string url;
    public string id;
    public string cmd;
    public string json;
    public bool waitingPage;
    public RequestPackState requestPackState = RequestPackState.inQueue;
}
