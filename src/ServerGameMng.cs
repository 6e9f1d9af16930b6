/*
 * Builds combat messages and sends them through the socket request controller. Move and skill
 * actions from a named user go out under one request id, with act 1 or act 2. A snapshot of each
 * fighter's hp, position and target, keyed by root object name, goes out under another id. The
 * snapshot is sent only in a tick when no player or monster is playing its "run" animation, and it
 * is padded so that each name in the fixed user list appears. A single shared instance is kept in
 * GameCenter.serverGameMng, and CreateNew reuses it, calling UnRegist and then Regist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerGameMng
{
    public Action<string> OnReceivedHeartbeatEvent;
    /// <summary>
    /// Starts false and is only ever set to true, on the first update in which either AI array has
    /// an element; once set it stays set for the instance's lifetime.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Fixed names that CompleteInfo adds to every snapshot, as zeroed entries, when no fighter
    /// with that root name was collected.
    /// </summary>
    private List<string> userList;

    public ServerGameMng()
    {
        List<string> names = new List<string>();
        names.Add("Player1");
        names.Add("Player2");
        names.Add("Player3");
        names.Add("Enemy1");
        names.Add("Enemy2");
        names.Add("Enemy3");
        this.userList = names;
    }

    /// <summary>
    /// Creates the shared instance on the first call; later calls keep the same object, so its flag
    /// and user list carry over.
    /// </summary>
    public static ServerGameMng CreateNew()
    {
        if (GameCenter.serverGameMng == null)
        {
            GameCenter.serverGameMng = new ServerGameMng();
        }
        else
        {
            GameCenter.serverGameMng.UnRegist();
        }
        GameCenter.serverGameMng.Regist();
        return GameCenter.serverGameMng;
    }

    private void Regist()
    {
    }

    public void Server_S2C_Move(string _userName, int _skillIndex)
    {
        Debug.LogWarning(string.Concat(new object[] { "Server_S2C_Move _userName:", _userName, ",skillIndex:", _skillIndex }));
        // A null or empty name sends nothing. Otherwise one message with act 1 and uid 0 is sent
        // under 0x67, the same request id Server_S2C_UseSkill uses with act 2.
        if (!string.IsNullOrEmpty(_userName))
        {
            Dictionary<object, object> info = new Dictionary<object, object>();
            info["user"] = _userName;
            info["skill"] = _skillIndex;
            info["act"] = 1;
            info["uid"] = 0;
            MonoSingleton<SocketRequestControl>.instance.SendRequest(0x67, info);
        }
    }

    public void Server_S2C_SendHeartbeat(string _sender)
    {
    }

    public void Server_S2C_UpdateInfo()
    {
        if (MonoSingleton<LevelManager>.IsExist())
        {
            Dictionary<object, object> info = new Dictionary<object, object>();
            AI[] playerAIs = MonoSingleton<LevelManager>.instance.PlayerAIs;
            AI[] monsterAIs = MonoSingleton<LevelManager>.instance.MonsterAIs;
            // Nothing is sent while either array is null, and nothing is sent when there is no
            // LevelManager.
            if ((playerAIs != null) && (monsterAIs != null))
            {
                int monsterIndex;
                int playerIndex;
                if (!this.flag && ((playerAIs.Length > 0) || (monsterAIs.Length > 0)))
                {
                    this.flag = true;
                }
                if (this.flag)
                {
                    // someoneRunning means that a fighter is playing "run"; finding one stops
                    // collection and suppresses the send this tick.
                    bool someoneRunning = false;
                    // Players are scanned first. A running player stops the scan, skips the
                    // monster scan and cancels the send, so entries already combined this tick are
                    // dropped with info. Example: three idle players and one running monster give
                    // three combined entries, then the monster loop breaks and nothing is sent.
                    playerIndex = 0;
                    int length = playerAIs.Length;
                    while (playerIndex < length)
                    {
                        if (playerAIs[playerIndex]._aniCtrl.IsPlaying("run"))
                        {
                            someoneRunning = true;
                            break;
                        }
                        this.CombineInfo(info, playerAIs[playerIndex]);
                        playerIndex++;
                    }
                    if (!someoneRunning)
                    {
                        for (monsterIndex = 0; monsterIndex < monsterAIs.Length; monsterIndex++)
                        {
                            if (monsterAIs[monsterIndex]._aniCtrl.IsPlaying("run"))
                            {
                                someoneRunning = true;
                                break;
                            }
                            this.CombineInfo(info, monsterAIs[monsterIndex]);
                        }
                    }
                    if (!someoneRunning)
                    {
                        this.CompleteInfo(info);
                        Debuger.LogWarning("info:" + MiniJSON.Json.Serialize(info));
                        MonoSingleton<SocketRequestControl>.instance.SendRequest(0x69, info);
                    }
                }
            }
        }
    }

    protected void CombineInfo(Dictionary<object, object> _info, AI _ai)
    {
        // Entries are keyed by root object name, so AIs sharing a root name write into one entry
        // and the last one wins. An existing value under the key is assumed to be a
        // Dictionary<string, object>.
        string rootName = _ai.GetRootGameObject().name;
        Vector3 position = _ai.GetRootGameObject().transform.position;
        Dictionary<string, object> entry = null;
        if (_info.ContainsKey(rootName))
        {
            entry = _info[rootName] as Dictionary<string, object>;
        }
        else
        {
            entry = new Dictionary<string, object>();
        }
        entry["hp"] = _ai.status.hp;
        entry["x"] = position.x;
        entry["y"] = position.y;
        entry["z"] = position.z;
        // The target is stored by object name, or as an empty string when there is none.
        entry["target"] = (_ai._targetObject != null) ? _ai._targetObject.name : string.Empty;
        _info[rootName] = entry;
    }

    protected void CompleteInfo(Dictionary<object, object> _info)
    {
        // Example: if only Player1 and Enemy1 were collected, Player2, Player3, Enemy2 and Enemy3
        // are added with hp 0, position 0,0,0 and an empty target.
        for (int i = 0; i < this.userList.Count; i++)
        {
            if (!_info.ContainsKey(this.userList[i]))
            {
                Dictionary<string, object> entry = new Dictionary<string, object>();
                entry["hp"] = 0;
                entry["x"] = 0f;
                entry["y"] = 0f;
                entry["z"] = 0f;
                entry["target"] = string.Empty;
                _info[this.userList[i]] = entry;
            }
        }
    }

    public void Server_S2C_UseSkill(string _userName, int _skillIndex)
    {
        Debug.LogWarning(string.Concat(new object[] { "Server_S2C_UseSkill _userName:", _userName, ",_skillIndex:", _skillIndex }));
        if (!string.IsNullOrEmpty(_userName))
        {
            Dictionary<object, object> info = new Dictionary<object, object>();
            info["user"] = _userName;
            info["skill"] = _skillIndex;
            info["act"] = 2;
            info["uid"] = 0;
            MonoSingleton<SocketRequestControl>.instance.SendRequest(0x67, info);
        }
    }

    private void UnRegist()
    {
    }
}
