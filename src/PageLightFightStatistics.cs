/*
 * Fills and shows the end-of-match statistics page. Update waits for LevelManager's
 * IsSettleDateBack signal, then plays the page tween, builds one row per player from
 * LightFightStatistics.users, formats the finish time, hides the fight UI and clears the signal so
 * this happens once.
 */
using UnityEngine;

public class PageLightFightStatistics : MonoBehaviour
{
    public NguiRootContext View;

    private UIPlayTween ut;
    private LightFightStatisticsContext context;

    void Awake()
    {
        context = new LightFightStatisticsContext();
        View.SetContext(context);

        // The UIPlayTween must sit on this same GameObject, because Update plays it when the
        // signal arrives.
        ut = this.gameObject.GetComponent<UIPlayTween>();
    }



    void Start()
    {
    }

    void Update()
    {
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            ut.Play(true);
            BindData();

            Tools tools = new Tools();
            context.FinishTime = tools.GetTimesBySecond(MonoSingleton<InitPlayer>.instance.TempTime);

            // 关闭战斗UI
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);

            Messenger<string>.Broadcast("PlayGameSound", "5");
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = false;
        }
    }

    /// <summary>
    /// A first pass finds the best value of each stat across all users; a second pass builds rows
    /// and flags every user who equals that best, so a tie highlights several rows.
    /// </summary>
    private void BindData()
    {
        bool isExitMVP = false;
        int maxContinuityKillNumber = 0;
        int maxKillNumber = 0;
        // Deaths look for a minimum, so this starts at int.MaxValue; the other bests start at 0,
        // so if nobody killed anyone every row gets ShowJiSha because 0 equals 0.
        int minDieNumber = int.MaxValue;
        int maxIntegral = 0;
        //循环找到某一项数据最大值
        for (int i = 0; i < MonoSingleton<LightFightStatistics>.instance.users.Count; i++)
        {
            LightFightUserModel user = MonoSingleton<LightFightStatistics>.instance.users[i];
            if (user.killNumber > maxKillNumber)
            {
                maxKillNumber = user.killNumber;
            }
            if (user.maxContinuityKillNumber > maxContinuityKillNumber)
            {
                maxContinuityKillNumber = user.maxContinuityKillNumber;
            }
            if (user.dieNumber < minDieNumber)
            {
                minDieNumber = user.dieNumber;
            }
            if (user.currentIntegral > maxIntegral)
            {
                maxIntegral = user.currentIntegral;
            }
        }

        for (int i = 0; i < MonoSingleton<LightFightStatistics>.instance.users.Count; i++)
        {
            UserLightFightModel dataModel = new UserLightFightModel();
            LightFightUserModel user = MonoSingleton<LightFightStatistics>.instance.users[i];

            dataModel.NikeName = user.UserName;

            dataModel.LianShaNumber = user.maxContinuityKillNumber.ToString();
            dataModel.ShowLianSha = user.maxContinuityKillNumber == maxContinuityKillNumber;

            dataModel.JiShaNumber = user.killNumber.ToString();
            dataModel.ShowJiSha = user.killNumber == maxKillNumber;

            dataModel.DieNumber = user.dieNumber.ToString();
            dataModel.ShowDie = user.dieNumber == minDieNumber;

            dataModel.Integral = user.currentIntegral.ToString();

            dataModel.Team = user.IsPlayer ? DataSingleton<LocalizationMgr>.instance.GetValue("我方") : DataSingleton<LocalizationMgr>.instance.GetValue("敌方");
            // The first user in the list gets its own background and colour whatever its team;
            // later rows are styled by IsPlayer.
            if (i == 0)
            {
                dataModel.Bg_ring = "button_teb01";
                dataModel.TitleColor = new Color(0, 1, 1);
            }
            else
            {
                if (user.IsPlayer)
                {
                    dataModel.Bg_ring = "button_teb02";
                    dataModel.TitleColor = Color.green;
                }
                else
                {
                    dataModel.Bg_ring = "button_teb03";
                    dataModel.TitleColor = Color.red;
                }
            }

            // Only the first user in list order with the top score is MVP; a later user with the
            // same score is not. If every score is below 0, none reaches the starting max of 0 and
            // no row is MVP.
            if (user.currentIntegral == maxIntegral && !isExitMVP)
            {
                dataModel.ShowMVP = true;
                isExitMVP = true;
            }
            else
            {
                dataModel.ShowMVP = false;
            }

            context.DataList.Add(dataModel);
        }
    }
}
