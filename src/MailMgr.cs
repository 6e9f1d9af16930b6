/*
 * Keeps mail rows keyed by mail id in the base table; InitData loads no file and only runs the
 * base setup. Rows are removed by id one at a time or in batches, and ids that are not present are
 * ignored. CorrectMailData writes a single property into the dictionary GetValuesById returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailMgr : DataSingleton<MailMgr>
{
    public int newMailCtn;
    public List<object> EmailListData;
    public Dictionary<string, object> EmailGoodList;
    public MailMgr()
    { 


    }


    public override void InitData()
    {
        base.InitData();
    }

    /// <summary>
    /// 移除邮件数据
    /// </summary>
    public void RemoveEmailData(List<object> Ids)
    {
        for (int i = 0; i < Ids.Count; i++)
        { 
             
            if (IdDataDic.ContainsKey(Ids[i].ToString()))
            {
                IdDataDic.Remove(Ids[i].ToString());
            }
              
        }
    }

    /// <summary>
    /// 移除邮件数据
    /// </summary>
    public void RemoveOneEmailData(string Ids)
    {
        if (IdDataDic.ContainsKey(Ids.ToString()))
        {
            IdDataDic.Remove(Ids.ToString());
        }
    }



    /// <summary>
    /// 矫正数据
    /// </summary>
    public void CorrectMailData(string MailID, string PropertyName, string Values)
    {
        Dictionary<string, string> Valuesdic = GetValuesById(MailID);
        if (Valuesdic != null)
        {
            // Only an existing property is written. An unknown mail id or property name leaves the
            // data unchanged.
            if (Valuesdic.ContainsKey(PropertyName))
            {
                Valuesdic[PropertyName] =Values;
            } 
        }  
    }

}
