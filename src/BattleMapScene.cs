/*
 * Draws the battle map from a list of server point dictionaries. Init pairs each dictionary with
 * the BattleMapItem at the same index, sets its texture, builds a BattleMapContextItem for the
 * bound list and toggles the point's effect. It also sorts point IDs into broken, red and blue
 * lists, which then decide which connecting lines show. Update refreshes every item's countdown
 * about once a second from server time. Awake must run before Init, since Init uses the context
 * and map items that Awake looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class BattleMapScene : MonoBehaviour{

    private NguiRootContext itemData;
    private BattleMapSceneContext context;

    private BattleMapControl map;

    /// <summary>
    /// Raw point dictionaries from the last Init call, kept as given.
    /// </summary>
    public List<object> items = new List<object>();

    /// <summary>
    /// ID lists rebuilt on each Init and read by the line pass: owner 2 goes to blueIds, owner 1 to
    /// redIds, and broken points (state 3) to breakIds, while points in state 1 go to none.
    /// </summary>
    private List<string> blueIds = new List<string>();
    private List<string> redIds = new List<string>();
    private List<string> breakIds = new List<string>();

    /// <summary>
    /// Holds one child per point, named by the point ID and found with Find in Init.
    /// </summary>
    public Transform effectParent;

    /// <summary>
    /// Holds line objects named "blue" or "red" followed by the start ID, "_" and the end ID.
    /// </summary>
    public Transform lineParent;

    BattleMapItem[] battleMapItemList;

    /// <summary>
    /// Textures indexed by state, owner and configured type in Init, so their order must match that
    /// mapping.
    /// </summary>
    public Texture[] shaderTextures;

    void Awake(){
        itemData = transform.GetComponent<NguiRootContext> ();
        context = new BattleMapSceneContext ();
        itemData.SetContext (context);

        map = transform.GetComponent<BattleMapControl> ();

        // Passing true includes inactive children, so map items hidden by an earlier Init are
        // still found; their order decides which dictionary each one receives.
        battleMapItemList = map.transform.GetComponentsInChildren<BattleMapItem> (true);
    }

    public void Init(List<object> list,int camp,bool init){
        items = list;
        context.Items.Clear ();
        blueIds.Clear ();
        redIds.Clear ();
        breakIds.Clear ();
        // list may hold no more entries than battleMapItemList, since item i is drawn with
        // dictionary i.
        for (int i = 0; i < items.Count; i++) {
            Dictionary<string,object> itemDic = items [i] as Dictionary<string,object>;


            BattleMapContextItem ContextItem = new BattleMapContextItem ();
            BattleMapItem mapItem =battleMapItemList[i];

            MeshRenderer mat = mapItem.transform.GetComponent<MeshRenderer> ();


            string id = itemDic ["id"].ToString ();
            int state = int.Parse(itemDic ["state"].ToString ());
            ContextItem.HaveBlood = true;
            int owner = int.Parse(itemDic ["owner"].ToString ());
            // type comes from the CastellanContestMgr row for this point ID, not from the server
            // data.
            int type = int.Parse (DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName (id, CastellanContestKey.type + ""));

            // State 1 picks a texture by type alone, and states 0 and 2 by owner (0, 1 or other)
            // and type. State 3 gets no texture because the item is hidden below, and type values
            // without a case keep the current texture.
            if (state == 1){
                if (type == 2)
                    mat.material.SetTexture ("_MainTex", shaderTextures [6]);
                else if (type == 3)
                    mat.material.SetTexture ("_MainTex", shaderTextures [3]);
                else if (type == 5)
                    mat.material.SetTexture ("_MainTex", shaderTextures [9]);
            }else if(state != 3){
                if (owner == 0) {
                    if (type == 3)
                        mat.material.SetTexture ("_MainTex", shaderTextures [2]);
                    else if (type == 4)
                        mat.material.SetTexture ("_MainTex", shaderTextures [10]);
                    else if (type == 5)
                        mat.material.SetTexture ("_MainTex", shaderTextures [10]);
                }else if (owner == 1) {
                    if (type == 1)
                        mat.material.SetTexture ("_MainTex", shaderTextures [8]);
                    else if (type == 2)
                        mat.material.SetTexture ("_MainTex", shaderTextures [5]);
                    else if (type == 3)
                        mat.material.SetTexture ("_MainTex", shaderTextures [1]);
                    else if (type == 4)
                        mat.material.SetTexture ("_MainTex", shaderTextures [8]);
                    else if (type == 5)
                        mat.material.SetTexture ("_MainTex", shaderTextures [8]);
                } else {
                    if (type == 1)
                        mat.material.SetTexture ("_MainTex", shaderTextures [7]);
                    else if (type == 2)
                        mat.material.SetTexture ("_MainTex", shaderTextures [4]);
                    else if (type == 3)
                        mat.material.SetTexture ("_MainTex", shaderTextures [0]);
                    else if (type == 4)
                        mat.material.SetTexture ("_MainTex", shaderTextures [7]);
                    else if (type == 5)
                        mat.material.SetTexture ("_MainTex", shaderTextures [7]);
                } 
            }
            // Raw states 0 and 2 map the same way: owner 0 gives State 0, owner 1 gives 2 and any
            // other owner gives 3.
            if(state == 0){
                if(owner == 0)
                    ContextItem.State = 0;
                else if(owner == 1)
                    ContextItem.State = 2;
                else
                    ContextItem.State = 3;
            }else if(state == 1){
                // State 1 hides the blood bar and reads breakTime, when the server sends it, for
                // the countdown.
                ContextItem.State = 1;
                ContextItem.HaveBlood = false;
                if (itemDic.ContainsKey ("breakTime"))
                    ContextItem.breakTime = long.Parse (itemDic ["breakTime"].ToString ());
            }else if(state == 2){
                if(owner == 0)
                    ContextItem.State = 0;
                else if(owner == 1)
                    ContextItem.State = 2;
                else
                    ContextItem.State = 3;
            }else if(state == 3){
                // Broken points become State 4: the map item is deactivated, its effect hidden and
                // its broken object shown, when those objects are assigned.
                ContextItem.State = 4;
                ContextItem.HaveBlood = false;
                mapItem.gameObject.SetActive (false);
                if(mapItem.effect)
                mapItem.effect.SetActive (false);
                if(mapItem.broken)
                mapItem.broken.SetActive (true);
            }

            int totalHp = int.Parse (itemDic ["totalHp"].ToString ());
            int hp = int.Parse (itemDic ["hp"].ToString ());
            // Float division keeps the fraction, so hp 50 of 100 gives 0.5 and lands in the yellow
            // range; values above 1 match no range and get no colour.
            float result = hp / (float)totalHp;
            ContextItem.BloodVal = result;

            //绿色
            if (result <= 1 && result > 0.7f) {
                ContextItem.BloodColor = Color.green;
            }
            //黄色
            else if (result <= 0.7f && result > 0.3f) {
                ContextItem.BloodColor = Color.yellow;
            }
            //红色
            else if (result <= 0.3f && result > 0) {
                ContextItem.BloodColor = Color.red;
            } else if (result <= 0) {
                ContextItem.HaveBlood = false;
            }

            ContextItem.Heros.Clear ();
            // "heros" holds the hero IDs as one string, which Tools.SetHeros turns into entries of
            // Heros.
            if (itemDic.ContainsKey ("heros")) {
                string sheroIds = itemDic ["heros"].ToString ();
                Tools.SetHeros (sheroIds, ContextItem.Heros);
            }

            ContextItem.HaveHero = ContextItem.Heros.Count == 0? false:true;
            // The hero background is red for owner 1 and blue for owner 2, but yellow when isMe is
            // "1", because that check runs last.
            if (ContextItem.HaveHero) {
                if (owner == 1)
                    ContextItem.HeroBgColor = Color.red;
                else if (owner == 2)
                    ContextItem.HeroBgColor = Color.blue;

                if (itemDic.ContainsKey ("isMe") && itemDic ["isMe"].ToString () == "1")
                    ContextItem.HeroBgColor = Color.yellow;
				
				if(itemDic.ContainsKey("sword")){
                    // The "sword" value is inserted into a localized fight-value template.
                    ContextItem.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}",itemDic ["sword"].ToString ());
				}
            }
			
            // Computed once here so the countdown shows before the first Update refresh.
            CaculateRemainTime (ContextItem);
            context.Items.Add (ContextItem);
            GameObject effect = effectParent.Find (id).gameObject;
            bool canPass = itemDic ["canPass"].ToString () == "1" ? true : false;
            // The point's effect shows only when canPass is "1", the point is not owned by the
            // given camp and it is not broken.
            effect.SetActive (canPass && camp != owner && !(state == 3));

            if (state == 3)
                breakIds.Add (id);
            else {
                // The inner if-else binds to state != 1, so points in state 1 are in neither
                // colour list.
                if(state != 1)
                if (owner == 1)
                    redIds.Add (id);
                else if (owner == 2)
                    blueIds.Add (id);
            }
        }

        // Each line is shown only when both of its ends are broken or owned by the line's colour;
        // children with other names are left as they are.
        for (int i = 0; i < lineParent.childCount; i++) {
            Transform tran = lineParent.GetChild (i);

            string start = string.Empty;
            string end = string.Empty;
            int index = tran.name.IndexOf ("_");
            if (tran.name.StartsWith ("blue")) {
                // For "blue12_15", index is 6, so start is "12" and end is the text after "_",
                // "15".
                start = tran.name.Substring (4,index-4);
                end = tran.name.Substring (index + 1, tran.name.Length - (index + 1));
				
                if (breakIds.Contains (start) || blueIds.Contains (start)) {
                    if (breakIds.Contains (end) || blueIds.Contains (end)) {
                        tran.gameObject.SetActive (true);
                        continue;
                    }
                }
                tran.gameObject.SetActive (false);
            }else if(tran.name.StartsWith ("red")){
				// Same parsing as for blue lines, with the three-letter "red" prefix.
				start = tran.name.Substring (3,index-3);
				end = tran.name.Substring (index + 1, tran.name.Length - (index + 1));
				
				if (breakIds.Contains (start) || redIds.Contains (start)) {
					if (breakIds.Contains (end) || redIds.Contains (end)) {
						tran.gameObject.SetActive (true);
						continue;
					}
				}
				tran.gameObject.SetActive (false);
			}
        }

        // When init is true, the map camera returns to the position saved in FirstInitData.
        if (init)
            map.cameraTran.localPosition = MonoSingleton<FirstInitData>.instance.battleMapNowPos;
    }

    /// <summary>
    /// Sets RemainTime from State and breakTime; called from Init and from Update.
    /// </summary>
    void CaculateRemainTime(BattleMapContextItem context){
        if (context.State != 1 || context.breakTime == 0) {
            context.RemainTime = string.Empty;
            return;
        }
        // Both times are offset from the same base, so the comparison and the difference depend
        // only on the two millisecond values.
        System.DateTime zeroTimeStamp = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1, 0, 0, 0));
        System.DateTime nowTime = zeroTimeStamp.AddMilliseconds (MonoSingleton<ServerTimeMgr>.instance.ServerTime);

        System.DateTime breakTime = zeroTimeStamp.AddMilliseconds (context.breakTime);
        // Once server time passes breakTime, the waiting text replaces the countdown.
        if(nowTime > breakTime){
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("等待分出胜负");
        }else{
            System.TimeSpan timeSpan = breakTime - nowTime;
            // If breakTime is 3,725,000 ms after server time, the span is 1 h 2 min 5 s and shows
            // "01:02:05".
            context.RemainTime = string.Format ("{0:D2}:{1:D2}:{2:D2}",timeSpan.Hours,timeSpan.Minutes,timeSpan.Seconds);
        }
    }

    float lastRefreshTime;
    void Update(){
        // realtimeSinceStartup ignores time scale, so the countdown refreshes about once per real
        // second even while the game is paused.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1) {
            lastRefreshTime = Time.realtimeSinceStartup;
            for (int i = 0; i < context.Items.Count; i++) {
                BattleMapContextItem battleMapContextItem = context.Items.GetItem (i);
                CaculateRemainTime (battleMapContextItem);
            }
        }
    }
}
