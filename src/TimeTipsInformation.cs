/*
 * Serializable timed tip holding a PreContent string and a HoldTime duration.
 */
using System;

[Serializable]
public class TimeTipsInformation
{
    public string PreContent;
    public float HoldTime;
}
