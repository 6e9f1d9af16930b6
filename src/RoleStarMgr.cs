/*
 * Loads the star-level table and sums its per-star stone column to get a cumulative fragment cost
 * for a star level.
 */
using UnityEngine;

public class RoleStarMgr:DataSingleton<RoleStarMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_starlevel.txt");
    }

    /// <summary>
    /// 获取当前等级下升级至下一星级所需要的碎片数
    /// </summary>
    public int GetNeedStone(int star)
    {
        // Above 5 the cost is 0; for star 3 it adds the stone values of rows "1", "2" and "3", and
        // 0 or negative gives 0 because the loop never runs.
        if (star > 5)
        {
            return 0;
        }

        int temp = 0;
        for (int i = 1; i <= star; i++)
        {
            var dataStr = _GetValueByPropertyName(i.ToString(), RoleStarKey.stone.ToString());
            // int.Parse throws if a row's stone cell is empty or not numeric.
            temp += int.Parse(dataStr);
        }

        return temp;
    }
}
