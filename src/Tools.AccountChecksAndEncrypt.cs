/*
 * Static helpers shared by fight, UI, account and guild code, most reading game state through the
 * MonoSingleton and DataSingleton instances. Several form chains: CheckIDCard dispatches to the
 * 18- or 15-character checks, ShieldStr runs StripSQLInjection before masking words with displace,
 * and Encrypt passes through EncryptToBytes and EncryptBytesToBytes. AwakeBingTeamSkillIcon fills
 * UI_Fight.TSGoList and EfeffectGoList, which PveReleaseTeamSkill later indexes by position code.
 * DealWithGuildResurrection records a user index in LevelManager.NeedResurrectionData, and
 * GuildDoResurrection and its coroutine form spawn the heroes listed for an index in
 * GameControl.guildCZList.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Tools {
    
    public static bool IsCommonSkill(HitData CHitData,bool IsExtraDamageDatas = false)
    {
        // Hits flagged as extra damage are never common, so the result stays false for them.
        bool IsCommon = false;
        if(!IsExtraDamageDatas)
        {
            // Heroes are judged by animation name, and units without a heroID by skill slot.
            if (!string.IsNullOrEmpty(CHitData.HitAI.data.heroID))
            {
                if (CHitData.aniName == "attack" || CHitData.aniName == "attack1" || CHitData.aniName == "c_attack")
                {
                    IsCommon = true;
                }
            }
            else
            {
                // For a unit without a heroID, only skill slot 0 counts as common.
                if (CHitData.skillIndex == 0)
                {
                    IsCommon = true;
                }
            }
        }
        return IsCommon;
    }

    public static int GetSummonCSkillNumber(bool IsPlayer)
    {
        // Counts the entries whose NoSummon flag is set in the player's or the monster's summon
        // skill list; an empty list gives 0.
        int Number = 0;
        if (IsPlayer)
        {
            for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count;i++)
            {
                SummonSkillData CSummonSkillData = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i];
                if (CSummonSkillData.NoSummon)
                {
                    Number++;
                }
            }
        }
        else
        {
            for (int i = 0; i < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; i++)
            {
                SummonSkillData CSummonSkillData = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[i];
                if (CSummonSkillData.NoSummon)
                {
                    Number++;
                }
            }
        }
        return Number;
    }

    public static List<string> GetListStrByStr(string TalkContent)
    {
        List<string> StringList = new List<string>();

        // The lookbehind and lookahead split only on the '-' inside a "[-]" closing tag and leave
        // both brackets in the pieces. For example, "ab[c]de[-]f" splits into "ab[c]de[" and "]f".
        string[] Array = System.Text.RegularExpressions.Regex.Split(TalkContent, @"(?<=\[)-(?=\])");

        // With fewer than two pieces the text has no "[-]", so every character, tag characters
        // included, becomes its own entry.
        if(Array!=null&&Array.Length>=2)
        {
            for (int i = 0; i < Array.Length; i++)
            {
                // Empty pieces, which come from two adjacent "[-]" tags, add nothing.
                if (!string.IsNullOrEmpty(Array[i]))
                {
                    string NewArray = string.Empty;
                    if (i == 0)
                    {
                        // The first piece only ends with the '[' left from the split, so only its
                        // last character is dropped.
                        NewArray = Array[i].Substring(0, Array[i].Length - 1);
                    }
                    else if (i == Array.Length - 1)
                    {
                        // The last piece only starts with the ']' left from the split, so only its
                        // first character is dropped.
                        NewArray = Array[i].Substring(1, Array[i].Length - 1);
                    }
                    else if (i != 0 && i != Array.Length - 1)
                    {
                        // Middle pieces lose both the leading ']' and the trailing '['.
                        NewArray = Array[i].Substring(1, Array[i].Length - 2);
                    }

                    string tempStr = NewArray;
                    // Text before the first '[' is split into single characters. The part after
                    // it, the tag and its tagged text, is kept whole and gets its "[-]" back.
                    string[] NewStr = tempStr.Split('[');
                    string Str = NewStr[0];
                    for (int j = 0; j < Str.ToCharArray().Length; j++)
                    {
                        StringList.Add(Str.ToCharArray()[j].ToString());
                    }

                    // Only NewStr[1] is re-wrapped, so a piece with more than one '[' keeps only
                    // the text up to its second '['. Tracing "ab[c]de[-]f" gives a, b, "[c]de[-]"
                    // and then f.
                    if (NewStr.Length >= 2)
                    {
                        string NewRightStr = "[" + NewStr[1] + "[-]";

                        StringList.Add(NewRightStr);
                    }
                }
            }
        }
        else
        {
                for (int i = 0; i < TalkContent.ToCharArray().Length; i++)
                {
                    StringList.Add(TalkContent.ToCharArray()[i].ToString());
                }
            
        }


        return StringList;
    }

    public static bool HasTeamSkillIcon(bool LeftOrRight)
  {
      bool HasIcon = false;
      // The left side always uses the local player's talent state, and the right side uses the PvP
      // opponent's state, fetched only when GameControl has a pvpUserId.
      List<string> TalentTeanSkillList = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty).TalentTeanSkillList;
      List<string> RightTalentTeanSkillList = new List<string>();
      string UserId = MonoSingleton<GameControl>.instance.pvpUserId;
      if(!string.IsNullOrEmpty(UserId))
      {
          RightTalentTeanSkillList = DataSingleton<UserMgr>.instance.GetTalentState(true, UserId).TalentTeanSkillList;
      }
      // True checks the left team and false checks the right team. The result is true when any
      // listed talent id has a non-empty cid in TalentSkillMgr.
      if (LeftOrRight)
      {
          for (int i = 0; i < TalentTeanSkillList.Count; i++)
          {
              string UserDataIDStr = TalentTeanSkillList[i];
              string TalentСID = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(UserDataIDStr, TalentSkillKey.cid.ToString());
              if (!string.IsNullOrEmpty(TalentСID))
              {
                  HasIcon = true;
              }
          }

      }
      else
      {
            // Without an opponent id the right-side list stays empty, so the result is false.
            if(!string.IsNullOrEmpty(UserId))
            {
                for (int i = 0; i < RightTalentTeanSkillList.Count; i++)
                {
                    string UserDataIDStr = RightTalentTeanSkillList[i];
                    string TalentСID = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(UserDataIDStr, TalentSkillKey.cid.ToString());
                    if (!string.IsNullOrEmpty(TalentСID))
                    {
                        HasIcon = true;
                    }
                }
            }
      }

      return HasIcon;
  }


    public static void UIScrollViewMoveRelative(UIScrollView uv, int Index, bool invert = false)
    {
        // The view is reset first, so the MoveRelative below shifts from the start position and
        // not from wherever the view was scrolled.
        uv.ResetPosition();

        UIGrid Grid = uv.transform.GetComponentInChildren<UIGrid>();
        UIPanel UiPanel = uv.transform.GetComponent<UIPanel>();

        int GridChildNumber = Grid.gameObject.transform.childCount;
        float SizeV = UiPanel.baseClipRegion.w;
        int MaxPerLine = Grid.maxPerLine;
        float cellHeight = Grid.cellHeight;

        float MoveY = 0;
        // Index is 1-based. When the rows from Index to the end fit in the panel height, the view
        // goes to the bottom so no blank space shows below. Otherwise row Index goes to the top.
        // For example, with 10 rows of 100 and SizeV 400, Index 3 gives 200 and Index 8 gives 600.
        if (MaxPerLine == 1)
        {
            if((GridChildNumber * (cellHeight) - ((Index - 1) * cellHeight)) <= SizeV)
            {
                // When all rows fit in the panel, this comes out negative. For example, 3 rows of
                // 100 with SizeV 400 gives -100.
                MoveY = (GridChildNumber * (cellHeight)-SizeV);
            }
            else
            {
                MoveY = (Index - 1) * cellHeight;
            }
         
        }
        else if (MaxPerLine > 1)
        {
            // Indexes below MaxPerLine are in the first row, so no move is needed. A MaxPerLine of
            // 0 or less leaves MoveY at 0.
            if(Index>=MaxPerLine)
            {
                // The row of Index is ceil(Index / MaxPerLine), while GridChildNumber / MaxPerLine
                // is integer division, so a partly filled last row is not counted. For example,
                // with 10 children, 3 per line, cellHeight 100 and SizeV 200, Index 7 is in row 3,
                // 300 - 200 = 100 fits, and MoveY = 100.
                if ((GridChildNumber / MaxPerLine * (cellHeight) - (Mathf.CeilToInt((Index / (float)MaxPerLine))- 1) * cellHeight) <= SizeV)
                {
                    MoveY = (GridChildNumber / MaxPerLine * (cellHeight)- SizeV);
                }
                else
                {
                    MoveY = (Mathf.CeilToInt((Index / (float)MaxPerLine))- 1) * cellHeight;
                }
            }
            else
            {
                MoveY = 0;
            }
        }
      
        // invert moves the view in the other direction by the same amount.
        if (!invert)
        {
            uv.MoveRelative(new Vector3(0, MoveY, 0));
        }
        else
        {
            uv.MoveRelative(new Vector3(0, -MoveY, 0));
        }
    }


    /// <summary>
    /// Works like the overload above, but the items per line come from LimitNumber instead of the
    /// grid's maxPerLine.
    /// </summary>
    public static void UIScrollViewMoveRelative(UIScrollView uv, int Index,float LimitNumber, bool invert = false)
    {
        uv.ResetPosition();

        UIGrid Grid = uv.transform.GetComponentInChildren<UIGrid>();
        UIPanel UiPanel = uv.transform.GetComponent<UIPanel>();

        int GridChildNumber = Grid.gameObject.transform.childCount;
        float SizeV = UiPanel.baseClipRegion.w; //能显示的区域
        float cellHeight = Grid.cellHeight;

        float MoveY = 0;
        // With one item per line this is the same top-or-bottom choice as the single-column case
        // of the other overload.
        if (LimitNumber == 1)
        {
            if ((GridChildNumber * (cellHeight) - ((Index - 1) * cellHeight)) <= SizeV)
            {
                MoveY = (GridChildNumber * (cellHeight) - SizeV);
            }
            else
            {
                MoveY = (Index - 1) * cellHeight;
            }
        }
        else if (LimitNumber > 1)
        {
            if (Index >= LimitNumber)
            {
                // Because LimitNumber is a float, GridChildNumber / LimitNumber is float division
                // here, so a partial last row counts in part. For example, 10 children at 3 per
                // line give 3.33 rows, or 333.3 with cellHeight 100.
                if ((GridChildNumber / LimitNumber * (cellHeight) - (Mathf.CeilToInt(Index / LimitNumber) - 1) * cellHeight) <= SizeV)
                {
                    MoveY = (GridChildNumber / LimitNumber * (cellHeight) - SizeV);
                }
                else
                {
                    MoveY = (Mathf.CeilToInt(Index / LimitNumber) - 1) * cellHeight;
                }
            }
            else
            {
                MoveY = 0;
            }
        }




        if (!invert)
        {
            uv.MoveRelative(new Vector3(0, MoveY, 0));
        }
        else
        {
            uv.MoveRelative(new Vector3(0, -MoveY, 0));
        }
    }

    

    public static string GetProtossLogTitle(string Types)
    {
        string strName = string.Empty;
        if(!string.IsNullOrEmpty(Types))
        {
            // Types must be numeric, or int.Parse throws. An empty or null Types gives an empty
            // title.
            int TypesInt = int.Parse(Types);
            // Cases 1, 3 and 5 use the success keys and cases 2 and 6 use the failure keys. Type 4
            // and values below 1 match nothing and return an empty string.
            switch(TypesInt)
            {
                case 1:
                    strName = DataSingleton<LocalizationMgr>.instance.GetValue("[43bb01]抢夺成功[-]");
                break;
               case 2:
                    strName = DataSingleton<LocalizationMgr>.instance.GetValue("[bf3030]抢夺失败[-]");
                break;
                case 3:
                    strName = DataSingleton<LocalizationMgr>.instance.GetValue("[43bb01]防守成功[-]");
                break;
                case 5:
                    strName = DataSingleton<LocalizationMgr>.instance.GetValue("[43bb01]复仇成功[-]");
                break;
                case 6:
                    strName = DataSingleton<LocalizationMgr>.instance.GetValue("[bf3030]复仇失败[-]");
                break;
            }

            // Every type above 6 gets the same defence-failure key.
            if(TypesInt>6)
            {
                strName = DataSingleton<LocalizationMgr>.instance.GetValue("[bf3030]防守失败[-]");
            }

        }
        return strName;
    }
    
    public static float Get2DSqrMagnitude(Vector3 pos1, Vector3 pos2)
    {
        // The y component is cleared, so height differences do not count. The result is squared,
        // so it must be compared with a squared range. For example, (0,5,0) and (3,0,4) give 25.
        Vector3 vec = pos1 - pos2;
        vec.y = 0;
        return vec.sqrMagnitude;
    }
    
    public static string StripSQLInjection(string sql)
    {
        // Null or empty input is returned unchanged.
        if (!string.IsNullOrEmpty(sql))
        {
            // Each pattern is removed case-insensitively, one after another. Pattern 1 deletes
            // every %27, single quote and "--". Pattern 2 deletes a quote followed by "or", plain
            // or %-encoded. Pattern 3 deletes a whitespace-led "exec" run followed by a word
            // starting with "sp" or "xp".
            string pattern1 = @"(\%27)|(\')|(\-\-)";
            // 防止HTTP参数注入漏洞
            string pattern2 = @"((\%27)|(\'))\s*((\%6F)|o|(\%4F))((\%72)|r|(\%52))";
            string pattern3 = @"\s+exec(\s|\+)+(s|x)p\w+";

            sql = System.Text.RegularExpressions.Regex.Replace(sql, pattern1, string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sql = System.Text.RegularExpressions.Regex.Replace(sql, pattern2, string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sql = System.Text.RegularExpressions.Regex.Replace(sql, pattern3, string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        return sql;
    }
    
    public static void ExitGame()
    {
		// The stored login account and password keys are deleted before the shared teardown, so
		// they are gone from PlayerPrefs afterwards.
		PlayerPrefs.DeleteKey("LoginAccount");
		PlayerPrefs.DeleteKey("LoginPsd");
		InduigeExitGame();
    }


    public static void InduigeExitGame()
    {
        Debug.Log("InduigeExitGame ===== ");
        
        // The AssetBundleLoadMgr instance is reset only when one already exists.
        if(MonoSingleton<AssetBundleLoadMgr>.IsExist())
        {
            MonoSingleton<AssetBundleLoadMgr>.instance.Reset();
        }

        // GameObject.Find sees only active objects with that exact name. Destroy takes effect at
        // the end of the frame, so the objects still exist for the rest of this call.
        GameObject Obj = GameObject.Find("InitData");
        if (Obj)
        {
            GameObject.Destroy(Obj);
        }
        Obj = null;

        Obj = GameObject.Find("FirstLoadingUI");
        if (Obj)
        {
            GameObject.Destroy(Obj);
        }
        Obj = null;

        Obj = GameObject.Find("AssetBundleLoadMgr");
        if (Obj)
        {
            GameObject.Destroy(Obj);
        }
        Obj = null;

        
    }


    public static bool CheckIDCard(string Id)
    {
        // The check depends only on length: 18 and 15 characters use their own checks, and any
        // other length fails. A null Id throws.
        if (Id.Length == 18)
        {
            bool rightFlag = CheckIDCard18(Id);
            return rightFlag;
        }
        else if (Id.Length == 15)
        {
            bool rightFlag = CheckIDCard15(Id);
            return rightFlag;
        }
        else
        {
            return false;
        }
    }

    //验证中国姓名是否合法
    public static bool IsChinaRealName(string RealName)
    {
        //名字由2到10个汉字组成
        Regex r = new Regex(@"^[一-龥]{2,10}$");

        // The anchored pattern must match the whole string, so names with spaces, dots or other
        // non-ideograph characters fail.
        return r.IsMatch(RealName);
    }

    public static bool CheckIDCard18(string Id)
    {
        long n = 0;
        // The first 17 characters must parse to at least 10^16, which means 17 digits with a
        // non-zero first digit. The whole Id, with x or X read as 0, must also parse, so the last
        // character must be a digit or x.
        if (long.TryParse(Id.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            return false;
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        // The first two characters must appear in the list above. Each listed pair stands between
        // 'x' separators, so two digits can match only a listed pair.
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            return false;
        }
        // Characters 6 to 13 are a yyyyMMdd date. Inserting at 6 and then at 4 gives "yyyy-MM-dd".
        // For example, "19900307" becomes "1990-03-07", and an impossible date fails TryParse.
        string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;
        }
        string[] arrVarifyCode = "1,0,x,9,8,7,6,5,4,3,2".Split(',');
        string[] Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(',');
        char[] Ai = Id.Remove(17).ToCharArray();
        int sum = 0;
        // Each of the first 17 digits is multiplied by its weight at the same position and the
        // products are summed.
        for (int i = 0; i < 17; i++)
        {
            sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
        }
        int y = -1;
        // The remainder of the sum modulo 11, from 0 to 10, indexes the check-code list. For
        // example, a sum of 189 leaves 2, which selects "x". The last character is lowercased so
        // 'X' matches too.
        Math.DivRem(sum, 11, out y);
        if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
        {
            return false;
        }
        return true;//符合GB11643-1999标准
    }

    public static bool CheckIDCard15(string Id)
    {
        long n = 0;
        // All 15 characters must parse to at least 10^14, which means digits only with a non-zero
        // first digit. This form has no check character.
        if (long.TryParse(Id, out n) == false || n < Math.Pow(10, 14))
        {
            return false;
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            return false;
        }
        // Characters 6 to 11 are a yyMMdd date. Inserting at 4 and then at 2 turns "900307" into
        // "90- 03-07" before DateTime.TryParse reads it.
        string birth = Id.Substring(6, 6).Insert(4, "-").Insert(2, "- ");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;
        }
        return true;//符合15位身份证标准
    }

    
    public static string ShieldStr(string Str)
    {
       string StrValue = string.Empty;
       // Quotes, "--" and the other patterns are stripped first, so sensitive words are matched
       // against the stripped text.
       StrValue = StripSQLInjection(Str);
        string[] CSensitiveWords = MonoSingleton<FirstInitData>.instance.SensitiveWords;

       // Words are applied in array order, and each one is matched against text already masked by
       // earlier words. Str must not be null while the word list has entries, because Contains is
       // called on the result.
       if (CSensitiveWords != null && CSensitiveWords.Length > 0)
       {
           for (int i = 0; i < CSensitiveWords.Length; i++)
           {
               if (StrValue.Contains(CSensitiveWords[i]))
               {
                   StrValue = displace(StrValue, CSensitiveWords[i].ToString(), "***");
               }
           }

       }
       return StrValue;
    }

    
    public static string displace(string myStr, string displaceA, string displaceB)
    {
        string[] strArray;
        //拆分 自定义分隔符
        strArray = System.Text.RegularExpressions.Regex.Split(myStr, System.Text.RegularExpressions.Regex.Escape(displaceA));
        // Every piece except the last gets the replacement appended, so each occurrence becomes
        // displaceB. For example, "abXcdX" with "X" and "*" splits to "ab", "cd" and "", which
        // gives "ab*cd*".
        for (int i = 0; i < strArray.Length - 1; i++)
        {
            //在拆分后的每个字符后加要替换的值
            strArray[i] += displaceB;
        }

        string newStr = string.Empty;
        foreach (string s in strArray)
        {
            newStr += s;
        }
        return newStr;
    }

    
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="pToEncrypt"></param>
    /// <param name="sKey"></param>
    /// <returns></returns>
    public static string Encrypt(string pToEncrypt, string sKey)
    {
        // The DES output is Base64-encoded so it can be handled as text.
        byte[] inputByteArray = EncryptToBytes(pToEncrypt, sKey);
        return Convert.ToBase64String(inputByteArray);
    }



    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="pToEncrypt"></param>
    /// <param name="sKey"></param>
    /// <returns></returns>
    public static byte[] EncryptToBytes(string pToEncrypt, string sKey)
    {
        // The text is encoded as UTF-8 before encryption.
        byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);

        return EncryptBytesToBytes(inputByteArray, sKey);
    }

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="inputByteArray"></param>
    /// <param name="sKey"></param>
    /// <returns></returns>
    public static byte[] EncryptBytesToBytes(byte[] inputByteArray, string sKey)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Mode = CipherMode.CBC;
        // DES needs an 8-byte key and an 8-byte IV, so sKey must encode to exactly 8 UTF-8 bytes,
        // or setting Key or IV throws. The same bytes serve as both key and IV.
        des.Key = Encoding.UTF8.GetBytes(sKey);
        des.IV = Encoding.UTF8.GetBytes(sKey);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock writes the padded last block; without it the final partial block would
        // be missing. The output length is always a multiple of 8. For example, 5 input bytes give
        // 8 and 8 give 16.
        cs.FlushFinalBlock();
        return ms.ToArray();
    }

    public static bool IsEquipmentFull()
    {
        bool HasFull = false;
        // The user's exp value must be numeric for int.Parse.
        string UserExp = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString());
        int UserLevel = int.Parse(UserExp);
        string DPlayerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(UserLevel).ToString();

        int UpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
        int Number = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
        // The bag counts as full only when the count is strictly above the limit, so exactly at
        // the limit is not full. The alert opens only if CommonPageMgr exists, but the result is
        // true either way.
        if (Number > UpLimit)
        {
            if(MonoSingleton<CommonPageMgr>.IsExist())
            {
                MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
            }
            HasFull = true;
        }
        return HasFull;
    }


    public static string GuildConditon(string ConditionNumber)
    {
        string Result = string.Empty;

        // Codes "0", "1" and "2" map to the localized no-limit, needs-approval and cannot-join
        // texts. Any other code gives an empty string.
        switch (ConditionNumber)
        {
            case "0":                 //无限制
                Result = DataSingleton<LocalizationMgr>.instance.GetValue("无限制");
                break;
            case "1":             //需要验证
                Result = DataSingleton<LocalizationMgr>.instance.GetValue("需要验证");
                break;
            case "2":              //不能加入
                Result = DataSingleton<LocalizationMgr>.instance.GetValue("不能加入");
                break;
            default:
                break;
        }
        return Result;
    }

    public static string GetTimeString(string MaxTime)
    {
        string TimeValue = string.Empty;
        // MaxTime is a count of seconds. Whole hours are dropped by the modulo 3600, and minutes
        // and seconds are zero-padded to two digits. For example, 3725 gives 125 seconds, shown as
        // "02:05".
        string MinuteStr = (int.Parse(MaxTime) % 3600) / 60 < 10 ? "0" + ((int.Parse(MaxTime) % 3600) / 60).ToString() : ((int.Parse(MaxTime) % 3600) / 60).ToString();
       string SecondStr = (int.Parse(MaxTime) % 3600) % 60 < 10 ? "0" + (int.Parse(MaxTime) % 3600) % 60 : ((int.Parse(MaxTime) % 3600) % 60).ToString();
        TimeValue = MinuteStr + ":" + SecondStr;
        return TimeValue;
    }


    public static string GetGuildPostByPostType(int PostType)
    {
        string Name = string.Empty;
        // Post types 1, 2 and 3 map to the localized member, vice-captain and captain names. Other
        // values give an empty string.
        switch (PostType)
        {
            case 1:
                Name = DataSingleton<LocalizationMgr>.instance.GetValue("会员");
                break;
            case 3:
                Name = DataSingleton<LocalizationMgr>.instance.GetValue("队长");
                break;
            case 2:
                Name = DataSingleton<LocalizationMgr>.instance.GetValue("副队长");
                break;
        }
        return Name;
    }

    public static void AwakeBingTeamSkillIcon()
    {

        Transform LeftSkillIconTransform = null;
        if (MonoSingleton<UI_Fight>.instance.LeftTeamSkillGO)
        {
            Debuger.Log("更换图标");
            LeftSkillIconTransform = MonoSingleton<UI_Fight>.instance.LeftTeamSkillGO.transform;
            // TSGoList is rebuilt in slot order 1, 2, 3, leaving out hidden slots.
            // PveReleaseTeamSkill indexes it with PositionCode - 1, so if slot 2 is hidden, slot 3
            // sits at list index 1.
            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();
            // With no ready player summoner skill, the whole left team-skill panel is hidden.
            if (MonoSingleton<ReleaseSummonSkill>.instance.ReadyPlayerSummonerSkill.Count >= 1)
            {
                Debuger.Log("更换图标 : "+MonoSingleton<ReleaseSummonSkill>.instance.ReadyPlayerSummonerSkill.Count);
                GameObject SkillIcon1 = LeftSkillIconTransform.Find("SkillIconBg1").gameObject;
                GameObject SkillIcon1Efeffect = LeftSkillIconTransform.Find("SkillIconBg1/e_realy").gameObject;

                MonoSingleton<UI_Fight>.instance.TSGoList.Add(SkillIcon1);
                MonoSingleton<UI_Fight>.instance.EfeffectGoList.Add(SkillIcon1Efeffect);
                MonoSingleton<UI_Fight>.instance.Context.PTeamSkillGo1 = SkillIcon1;
                UISprite SkillIcon1Sprite = LeftSkillIconTransform.Find("SkillIconBg1/SkillIcon").gameObject.GetComponent<UISprite>();
                // Field 2 of team talent slot 1 is stored as a string in Context. It is then
                // parsed back to an int and used to look up field 1, the sprite name, so it must
                // be numeric.
                MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex1 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(1, true, 2);
                SkillIcon1Sprite.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex1), true, 1);

                GameObject SkillIcon2 = LeftSkillIconTransform.Find("SkillIconBg2").gameObject;
                GameObject SkillIcon2Efeffect = LeftSkillIconTransform.Find("SkillIconBg2/e_realy").gameObject;
                // Slots 2 and 3 show only when field 0 of their team talent slot equals "1";
                // otherwise the slot object is hidden. The child objects must exist, because Find
                // returning null would throw on .gameObject.
                if (SkillIcon2 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2, true, 0) == "1")
                {
                    MonoSingleton<UI_Fight>.instance.TSGoList.Add(SkillIcon2);
                    MonoSingleton<UI_Fight>.instance.EfeffectGoList.Add(SkillIcon2Efeffect);
                    MonoSingleton<UI_Fight>.instance.Context.PTeamSkillGo2 = SkillIcon2;
                    UISprite SkillIcon2Sprite = SkillIcon2.transform.Find("SkillIcon").gameObject.GetComponent<UISprite>();
                    MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex2 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2, true, 2);
                    SkillIcon2Sprite.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex2), true, 1);
                }
                else
                {
                    SkillIcon2.SetActive(false);
                }
               
                GameObject SkillIcon3 = LeftSkillIconTransform.Find("SkillIconBg3").gameObject;
                GameObject SkillIcon3Efeffect = LeftSkillIconTransform.Find("SkillIconBg3/e_realy").gameObject;
                if (SkillIcon3 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, true, 0) == "1")
                {
                    MonoSingleton<UI_Fight>.instance.TSGoList.Add(SkillIcon3);
                    MonoSingleton<UI_Fight>.instance.EfeffectGoList.Add(SkillIcon3Efeffect);
                    MonoSingleton<UI_Fight>.instance.Context.PTeamSkillGo3 = SkillIcon3;
                    UISprite SkillIcon3Sprite = SkillIcon3.transform.Find("SkillIcon").gameObject.GetComponent<UISprite>();
                    MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex3 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, true, 2);
                    SkillIcon3Sprite.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonoSingleton<UI_Fight>.instance.Context.PTeamSKillIndex3), true, 1);
                }
                else
                {
                    SkillIcon3.SetActive(false);
                }
            }
            else
            {
                LeftSkillIconTransform.gameObject.SetActive(false);
            }
        }

    }

    public static void PveReleaseTeamSkill(int SkillIndex, int PositionCode)
    {
        // PositionCode is 1-based into TSGoList and EfeffectGoList, which AwakeBingTeamSkillIcon
        // filled, so it must not be larger than the number of shown slots.
        string SkillGOStr = MonoSingleton<UI_Fight>.instance.TSGoList[PositionCode - 1].name;
        MonoSingleton<UI_Fight>.instance.EfeffectGoList[PositionCode - 1].SetActive(false);

        UISprite SkillIconSprite = MonoSingleton<UI_Fight>.instance.TSGoList[PositionCode - 1].transform.Find("SkillIcon").gameObject.GetComponent<UISprite>();

        if (SkillIconSprite != null)
        {
            int Number = int.Parse(SkillGOStr.Substring(SkillGOStr.Length - 1, 1));
            string LoadPicName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(SkillIndex, true, 1);
            // The last character of the talent's sprite name is replaced with "b". For example,
            // "skill12a" becomes "skill12b".
            SkillIconSprite.spriteName = LoadPicName.Substring(0, LoadPicName.Length - 1) + "b";
        }

        // Listeners of "WRTeamSkillAndChangeIcon" receive the skill index and true.
        Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", SkillIndex, true);
    }

    public static bool IsAllHeroBloodLowValue(float bloodValue,bool IsPlayer)
    {
        bool IsLow = false;
        if (IsPlayer)
        {
            // The result is true as soon as any living unit on the chosen side has HP below
            // bloodValue; the loop stops at the first one. Units with 0 HP are skipped, and an
            // empty side gives false.
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
            {
                if (MonoSingleton<LevelManager>.instance.PlayerAIs[i].status.hp > 0 && MonoSingleton<LevelManager>.instance.PlayerAIs[i].IsHpLessThan(bloodValue))
                {
                    IsLow = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; i++)
            {
                if (MonoSingleton<LevelManager>.instance.MonsterAIs[i].status.hp > 0 && MonoSingleton<LevelManager>.instance.MonsterAIs[i].IsHpLessThan(bloodValue))
                {
                    IsLow = true;
                    break;
                }
            }
        }

        return IsLow;
    }

    public static int DealWithGuildResurrection(string HeroIDs)
    {
        int Pos = 0;
        // Roles are refreshed first, so the PlayerAIs and MonsterAIs arrays match the current
        // scene.
        MonoSingleton<LevelManager>.instance.RefreshRoles();
        // IsLianMeng picks the side to search. When it is true, the player units are scanned, and
        // otherwise the monster units are.
        bool HaveHeroIDs = DataSingleton<TeachSceneMgr>.instance.IsLianMeng(HeroIDs);
        int UserIndex = DataSingleton<TeachSceneMgr>.instance.GetUserIndex(HeroIDs);
        bool IsOnLine = false;
        if (HaveHeroIDs)
        {
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
            {
                AI CAI = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
                // A user counts as online while any living teach hero on that side has the same
                // user index.
                if (CAI.status.hp > 0 && CAI.data.isTeachHero && DataSingleton<TeachSceneMgr>.instance.GetUserIndex(CAI.data.heroID) == UserIndex)
                {
                    IsOnLine = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; i++)
            {
                AI CAI = MonoSingleton<LevelManager>.instance.MonsterAIs[i];
                if (CAI.status.hp > 0 && CAI.data.isTeachHero && !string.IsNullOrEmpty(CAI.data.heroID) && DataSingleton<TeachSceneMgr>.instance.GetUserIndex(CAI.data.heroID) == UserIndex)
                {
                    IsOnLine = true;
                }
            }
        }

        // Returns the user index only when it is newly added to NeedResurrectionData. The result
        // is 0 when a hero of that user is still alive or the index is already queued, so one user
        // cannot be queued twice.
        if(!IsOnLine)
        {
            if (!MonoSingleton<LevelManager>.instance.NeedResurrectionData.Contains(UserIndex))
            {
                MonoSingleton<LevelManager>.instance.NeedResurrectionData.Add(UserIndex);
                Pos = UserIndex;
            }
        }

        return Pos;
    }

    public static void GuildDoResurrection(int UserIndex)
    {
        // Only user indexes 1 to 5 are accepted; others are logged and ignored.
        if(UserIndex<1||UserIndex>5)
        {
            Debuger.LogError("GuildDoResurrection error UserIndex="+UserIndex);
            return;
        }

        for (int i = 0; i < MonoSingleton<GameControl>.instance.guildCZList.Count; i++)
        {
            int Pos = MonoSingleton<GameControl>.instance.guildCZList[i].Pcode;
            // Each guildCZList entry with this Pcode spawns its own hero. The spawn point is the
            // child named IndexHero under the active object "pos" + Pcode, and both must exist.
            if (Pos == UserIndex)
            {
                GameObject bornPos = GameObject.Find("pos" + Pos);
                Transform Pos1 = null;
                Pos1 = bornPos.transform.Find(MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero);
                GameObject roles = HeroCreator.CreateGuildPlayerHero(MonoSingleton<GameControl>.instance.guildCZList[i].HeroId, MonoSingleton<GameControl>.instance.guildCZList[i].IsPlay);
                if (MonoSingleton<GameControl>.instance.guildCZList[i].IsPlay)
                {
                    // Heroes of the playing side are named "PlayerHelp" plus IndexHero, and the
                    // others "Enemy" plus IndexHero.
                    roles.name = "PlayerHelp" + MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero;
                }
                else
                {
                    roles.name = "Enemy" + MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero;
                }
                roles.transform.position = Pos1.position;
                // The hero copies the spawn point's position and takes its rotation turned 90
                // degrees about the y axis.
                roles.transform.rotation = Pos1.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
            }
        }
    }

    /// <summary>
    /// Spawns the same heroes as GuildDoResurrection, but as a coroutine that must be run with
    /// StartCoroutine.
    /// </summary>
    public static IEnumerator WaitGuildDoResurrection(int UserIndex)
    {

        if (UserIndex < 1 || UserIndex > 5)
        {
            Debuger.LogError("GuildDoResurrection error UserIndex=" + UserIndex);
            yield break;
        }

        for (int i = 0; i < MonoSingleton<GameControl>.instance.guildCZList.Count; i++)
        {
            int pos = MonoSingleton<GameControl>.instance.guildCZList[i].Pcode;
            if (pos == UserIndex)
            {
                GameObject bornPos = GameObject.Find("pos" + pos);
                Transform Pos = null;
                Pos = bornPos.transform.Find(MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero);
                GameObject roles = HeroCreator.CreateGuildPlayerHero(MonoSingleton<GameControl>.instance.guildCZList[i].HeroId, MonoSingleton<GameControl>.instance.guildCZList[i].IsPlay);
                if (MonoSingleton<GameControl>.instance.guildCZList[i].IsPlay)
                {
                    roles.name = "PlayerHelp" + MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero;
                }
                else
                {
                    roles.name = "Enemy" + MonoSingleton<GameControl>.instance.guildCZList[i].IndexHero;
                }
                roles.transform.position = Pos.position;
                roles.transform.rotation = Pos.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
            }

            // Waits one frame after every list entry, matching or not, so a list of n entries
            // takes n frames.
            yield return null;
        }
    }
    

    /// <summary>
    /// 是否可以抖屏 teach必须只有玩家可以抖屏
    /// </summary>
    /// <returns></returns>
    public static bool CanShake(AI _ai)
    {
        // Game types other than Teach_Guild always allow shaking.
        bool CanShake = true;
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
        {
            // In Teach_Guild only the player unit at position code 1 can shake. Other player units
            // and all non-player units cannot.
            if (_ai._aniCtrl.PositionCode != 1 && _ai.IsPlayer())
            {
                CanShake = false;
            }

            if (!_ai.IsPlayer())
            {
                CanShake = false;
            }
        }

        return CanShake;
    }
}
