/*
 * One row of the combat-power reward list: a State code, the displayed power threshold and a
 * collection of reward items, with the inherited CID holding the threshold value. Copy carries all
 * three from another row so prepared rows can be moved into the bound list, and OnClickGetReward
 * posts request 8009 with that CID under "sword".
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class FightValRewardItem : BaseUnitContext {
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty { get { return _privateStateProperty; } }
    /// <summary>
    /// The reward page sets 3 when the ID is in the manager's getRewardList, 1 when the player's
    /// power reaches the threshold, and 2 otherwise; lower values sort first.
    /// </summary>
    public int State { get { return StateProperty.GetValue(); } set { StateProperty.SetValue(value); } }
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty { get { return _privateFightValProperty; } }
    public string FightVal { get { return FightValProperty.GetValue(); } set { FightValProperty.SetValue(value); } }
    private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
    public Collection<BaseItemContext> Rewards { get { return _privateRewards; } }

    public override void Copy(BaseUnitContext source) {
        // The base copy runs first so inherited fields are carried over before this class's own
        // fields.
        base.Copy(source);
        // The cast throws if source is another BaseUnitContext type, so only rows of this type can
        // be copied in.
        FightValRewardItem lri = (FightValRewardItem)source;
        State = lri.State;
        FightVal = lri.FightVal;
        // Rewards is readonly and cannot be reassigned, so the helper fills the existing
        // collection from the source's.
        Tools.CopyContextList(lri.Rewards, Rewards);
    }

    // 领取奖励按钮响应函数
    public virtual void OnClickGetReward() {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData.Add("isGet", 1);
        postData.Add("sword", CID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8009", postData);
    }
}
