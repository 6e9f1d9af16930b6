/*
 * Loads the teaching scene table that SceneTypeMgr consults for unpassed scenes.
 */
using UnityEngine;

public class SceneTypeTeachMgr : DataSingleton<SceneTypeTeachMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_sceneTeach.txt");
    }
}
