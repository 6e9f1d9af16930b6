/*
 * Loads type_heromodel.txt and hands out randomly chosen hero model rows.
 */
using System;
using System.Collections.Generic;

public class HeromodelMgr : DataSingleton<HeromodelMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heromodel.txt");
    }

    public List<Dictionary<string, string>> GetHeroInfoModel()
    {
        List<Dictionary<string, string>> infoModel = new List<Dictionary<string, string>>();
        List<Dictionary<string, string>> randomInfoModel=new List<Dictionary<string,string>>();
        foreach(KeyValuePair<string, Dictionary<string, string>> kvp in IdDataDic)
        {
            infoModel.Add(kvp.Value);
        }
        int index =0;
        // Draws 8 distinct rows. The float range cast to int yields an index from 0 to Count-1,
        // and removing each pick prevents repeats; fewer than 8 rows makes the indexing throw.
        for(int i=0;i<8;i++)
        {
            index = (int)UnityEngine.Random.Range(0, infoModel.Count-0.1f);
            randomInfoModel.Add(infoModel[index]);
            infoModel.RemoveAt(index);
        }
        return randomInfoModel;
    }
}
