/*
 * Serializable kill requirement: a player name paired with a count.
 */
using System;

[Serializable]
public class KillPlayerModel
{
    public int PlayerNumber;
    public string PlayerName;
}
