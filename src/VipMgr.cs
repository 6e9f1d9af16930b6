/// <summary>
/// Loads the VIP table from type_vip.txt, whose rows are read by keys "0" to Count-1 and each carry
/// an rmb threshold. A recharge total maps to the highest row index whose threshold it reaches, so
/// thresholds 0, 10 and 100 with recharge 50 give level 1; an unparsable threshold counts as 0.
/// InitData also calls two methods on another singleton when Operator is "3", then broadcasts
/// "AndroidSubUserRoleInfor". GetVipProgressValues returns the recharge and the next threshold
/// minus one (50 and 99 here), or the previous level's threshold twice at the top level.
/// </summary>
public class VipMgr : DataSingleton<VipMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_vip.txt");
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            MonoSingleton<VellatroManager_iOS>.instance.XQuploadGameData();
        }
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            MonoSingleton<VellatroManager_iOS>.instance.CXsubmitRoleInforWithServerid();
        }

        Messenger.Broadcast("AndroidSubUserRoleInfor");
        UnityEngine.Debug.Log("unity3d  Messenger.Broadcast AndroidSubUserRoleInfor");

    }
	public int VipLevel()
    {
        int vipLevel = 0;
        int rechargeItem = int.Parse(string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge.ToString())) ? "0" : DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge.ToString()));
        for (int i = 0; i < idDataDic.Count; i++)
        {
            int nrmb = 0;
            if (!int.TryParse(idDataDic[i.ToString()][VipKey.rmb.ToString()],out nrmb))
            {
                Debuger.LogError("Parse Diamond Error, id:" + i + " VipKey:" + VipKey.rmb.ToString());
            }
            if (nrmb <= rechargeItem)
            {
                vipLevel = i;
            }
        }
        return vipLevel;
    }
    public string GetHuntResetNumber()
    {
        string times = "1";
        int vip = VipLevel();
        if (!string.IsNullOrEmpty(_GetValueByPropertyName(vip.ToString(), VipKey.pvpCD)))
        {
            times = _GetValueByPropertyName(vip.ToString(), VipKey.huntLimit);
        }
        return times;
    }
    public int GetVipLevelByRecharge(int ReCharge)
    {
        int vipLevel = 0;
        int rechargeItem = ReCharge;
        for (int i = 0; i < idDataDic.Count; i++)
        {
            int nrmb = 0;
            if (!int.TryParse(idDataDic[i.ToString()][VipKey.rmb.ToString()], out nrmb))
            {
                Debuger.LogError("Parse Diamond Error, id:" + i + " VipKey:" + VipKey.rmb.ToString());
            }
            if (nrmb <= rechargeItem)
            {
                vipLevel = i;
            }
        }
        return vipLevel;
    }
    public bool NoNeedPvpCD()
    {
        bool need = false;
        int vip = VipLevel();
        if (_GetValueByPropertyName(vip.ToString(), VipKey.pvpCD) == "1")
        {
            need = true;
        }
        return need;
    }
    public int GetExpByVipLevel(int vipLevel)
    {
        int exp = int.Parse(_GetValueByPropertyName(vipLevel.ToString(), VipKey.rmb.ToString()));
        return exp;
    }
    public int GetMaxVip()
    {
        return IdDataDic.Count-1;
    }
    public int VipLevel(string str)
    {
        return GetVipLevelByRecharge(int.Parse(str));
    }
    public string VipTotalValue(VipKey vipKey)
    {
        string num = string.Empty;
        int vip = VipLevel();
        for (int i = 0; i < idDataDic.Count; i++)
        {
            if (idDataDic[i.ToString()][VipKey.id.ToString()] == vip.ToString())
            {
                num = idDataDic[i.ToString()][vipKey.ToString()];
            }
        }
        return num;
    }
    //保底
    public bool IsCanKeepSoul()
    {
        string num = VipTotalValue(VipKey.keepSoul);
        return num == "1";
    }
    public void GetVipProgressValues(int recharge, out int leftExp, out int rightExp)
    {
        leftExp = 0;
        rightExp = 0;
        int currentVip = GetVipLevelByRecharge(recharge);
        if (currentVip == GetMaxVip())
        {
            rightExp = GetExpByVipLevel(currentVip - 1);
            leftExp = rightExp;
        }
        else
        {
            rightExp = GetExpByVipLevel(currentVip + 1) - 1;
            leftExp = recharge;
        }
    }
}
