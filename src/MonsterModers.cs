/*
 * Serializable monster entry with a name, a count and a ChangeMonserNumber count.
 */
using System;

[Serializable]
public class MonsterModers
{
    public string MonsterName;
    public int MonserNumber;
    public int ChangeMonserNumber;
}
