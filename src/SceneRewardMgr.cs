/*
 * Loads the scene reward table file when this data singleton is initialized.
 */
using UnityEngine;

public class SceneRewardMgr:DataSingleton<SceneRewardMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_sceneReward.txt");
    }

    public bool IsReachStar(string sceneRewardId, int index)
    {
        return false;
    }
}
