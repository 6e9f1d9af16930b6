/*
 * Looks up rows of the guild protoss reach table loaded from type_guildProtossReach.txt, matching
 * on the id column. GetValue maps one id to its type_guildProtossReach column.
 * GetRewardByReceiveIndex walks the reward list from Tools and, depending on a mode string,
 * returns a neighbour's id or type relative to the player's stored xlRewdPot value, or the entry
 * matched by the Protoss argument. Both return an empty string when nothing matches.
 */
using System.Collections.Generic;

public class GuildprotossReachMgr : DataSingleton<GuildprotossReachMgr>
{
    public int guildProtossCd;
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildProtossReach.txt");
    }

    /// <summary>
    /// Every row is scanned and compared on its id column, not its dictionary key; if several rows
    /// match, the last one enumerated wins.
    /// </summary>
    public string GetValue(string gkey) {
        string GuildprotossReachType=string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in IdDataDic)
        {
            if (kvp.Value[GuildprotossReachKey.id.ToString()] == gkey)
            {
                GuildprotossReachType = kvp.Value[GuildprotossReachKey.type_guildProtossReach.ToString()];            
            }
        }
        return GuildprotossReachType;
    }
    public string GetRewardByReceiveIndex(int Protoss, string Types = "0")
    {
        string type = string.Empty;
        int guildProtossReach = Protoss;

        int datakey = 0;
        // A missing or non-numeric xlRewdPot becomes 0, which modes 0, 1, 2 and 4 treat as "use
        // the last list entry".
        if (!int.TryParse(DataSingleton<UserMgr>.instance.GetValue(UserKey.xlRewdPot.ToString()),out datakey))
        {
            datakey = 0;
        }
        List<System.Object> list = Tools.GetProtossRewardList();
        // The loop never breaks, so in modes 0, 2, 4 and 5 a later match overwrites an earlier
        // one, while modes 1 and 3 stop once type is set. Modes 0 and 5 return the
        // type_guildProtossReach column and the others an id; any other mode, or an empty list,
        // returns empty.
        for (int y = 0; y < list.Count; y++)
        {
            Dictionary<string, string> Reward = list[y] as Dictionary<string, string>;
            if (Types == "0")
            {
                if (datakey != 0)
                {
                    // Mode 0 takes the type of the entry just before the one whose id equals
                    // datakey; a match on the first entry is skipped and leaves type empty.
                    if (Reward[GuildprotossReachKey.id.ToString()] == datakey.ToString() && y - 1 != -1)
                    {
                            Dictionary<string, string> Prereward = list[y-1] as Dictionary<string, string>;
                            type = Prereward[GuildprotossReachKey.type_guildProtossReach.ToString()];     
                    }
                  
                }
                else
                {
                    Dictionary<string, string> Prereward = list[list.Count - 1] as Dictionary<string, string>;
                   type = Prereward[GuildprotossReachKey.type_guildProtossReach.ToString()];       
                }
               
            }
            if(Types == "4")
            {
                if (datakey != 0)
                {
                    if (Reward[GuildprotossReachKey.id.ToString()] == datakey.ToString() && y - 1 != -1)
                    {
                        Dictionary<string, string> Prereward = list[y - 1] as Dictionary<string, string>;
                        type = Prereward[GuildprotossReachKey.id.ToString()];
                    }
                }
                else
                {
                    Dictionary<string, string> Prereward = list[list.Count - 1] as Dictionary<string, string>;
                    type = Prereward[GuildprotossReachKey.id.ToString()];
                }
            }
            if (Types == "1" && string.IsNullOrEmpty(type))
            {
                // Example: ids 30, 20, 10 with datakey 25 first match at index 1, so mode 1
                // returns "30"; a match at index 0 returns that entry's own id. A non-numeric id
                // throws.
                if (datakey >= int.Parse(Reward[GuildprotossReachKey.id.ToString()]))
                {
                    if (y - 1 != -1)
                    {
                        Dictionary<string, string> Prereward = list[y - 1] as Dictionary<string, string>;
                        type = Prereward[GuildprotossReachKey.id.ToString()];
                    }
                    else
                    {
                        type = Reward[GuildprotossReachKey.id.ToString()];
                    }
                }
                if (datakey == 0)
                {
                    Dictionary<string, string> Prereward = list[list.Count - 1] as Dictionary<string, string>;
                    type = Prereward[GuildprotossReachKey.id.ToString()];
				}
                
            }
			if (Types == "2") {
				if (datakey != 0) {
						if (Reward [GuildprotossReachKey.id.ToString ()] == datakey.ToString () && y - 1 != -1) {
							Dictionary<string, string> Prereward = list [y - 1] as Dictionary<string, string>;
							type = Prereward [GuildprotossReachKey.id.ToString ()];
						}
					
				} else {
					Dictionary<string, string> Prereward = list [list.Count - 1] as Dictionary<string, string>;
					type = Prereward [GuildprotossReachKey.id.ToString ()];
				}
				
			}
			if (Types == "3")
            {
				// Takes the first entry whose id is not above Protoss, e.g. Protoss 25 over ids
				// 30, 20, 10 gives "20".
				if (string.IsNullOrEmpty (type) && Protoss >= int.Parse (Reward [GuildprotossReachKey.id.ToString ()])) {
					type = Reward [GuildprotossReachKey.id.ToString ()];
				}
            }
            if (Types == "5")
            {
                if (Reward[GuildprotossReachKey.id.ToString()] == Protoss.ToString())
                {
                    type = Reward[GuildprotossReachKey.type_guildProtossReach.ToString()];
                }
                
            }
        }
        return type;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
