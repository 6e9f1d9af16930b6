/*
 * Holds a method id, a bool value and a frame count, with no behaviour of its own.
 */
using UnityEngine;


public class RedPointMethodData
{

    public string methodId;
    public bool value;
    public int frameCount;


}
