/*
 * A per-node widget that shows earned stars, an unlock label and a pending first-pass reward.
 * MissionPoint3D.RefreshData calls SetStar and then SetFirstData, and MissionMapControl calls
 * OnClick when a tap ray hits this collider. A claim sends request "8010", and a later
 * "FirstPassReward" message with the same mission id hides the reward.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionStars3D : MonoBehaviour {

    public GameObject[] stars;

    public GameObject starObj;

    private GameObject firstPass;

    public UISprite hero;

    public UISprite noHero;

    public UISprite stepBorder;

    public UISprite stepBg;

    public UILabel amount;

    public UILabel unlockLabel;

    public string curMissionId;

    private bool isPass;

    void Awake()
    {
        // Requires a child named "FirstPass". Otherwise gameObject is read from a null transform
        // and throws.
        firstPass = transform.Find("FirstPass").gameObject;
        // Removed again in OnDestroy, so the widget reacts to claims while inactive.
        Messenger<string>.AddListener("FirstPassReward", FirstPassReward);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("FirstPassReward", FirstPassReward);
    }

    public void SetStar(int star)
    {
        if (starObj == null)
        {
            // Looked up only when not assigned in the inspector.
            starObj = transform.Find("objs").gameObject;
        }

        // Zero hides the whole group. Otherwise the first star entries are shown and the rest
        // hidden, so 2 with three entries shows entries 0 and 1.
        if (star == 0)
        {
            starObj.SetActive(false);
            return;
        }
        else
        {
            starObj.SetActive(true);
        }

        for (int i = 0; i < stars.Length; i++)
        {
            if (i < star)
            {
                NGUITools.SetActive(stars[i], true);
            }
            else
            {
                NGUITools.SetActive(stars[i], false);
            }
        }
    }

    public void SetFirstData(UserMissionInfo info)
    {
        isPass = info.hasWin;

        unlockLabel.text = string.Empty;
        unlockLabel.gameObject.SetActive(false);
        // The unlock label is cleared each time and shows only for an unbeaten mission with a
        // non-empty unlock name.
        if(!isPass)
        {
        	string unlockName = DataSingleton<ModuleMgr>.instance.GetUnlockName(info.missionId);
        	if(!string.IsNullOrEmpty(unlockName))
        	{
				unlockLabel.gameObject.SetActive(true);
				unlockLabel.text = string.Format("{0}",unlockName);
        	}
        }

        curMissionId = info.missionId;
        bool getReward =  info.getFirstPassReward;

        BoxCollider col = transform.GetComponent<BoxCollider>();
        if (!getReward)
        {
            // The drop text is split on '&' into an item id and an amount. "X&5" would show X's
            // icon and "5".
            string reward = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(info.missionId , SceneTypeKey.firstPassDrop.ToString() + string.Empty);
            firstPass.SetActive(!string.IsNullOrEmpty(reward));

            if (!string.IsNullOrEmpty(reward))
            {
                string[] rewards = reward.Split('&');
                BaseItemContext baseItemContext = new BaseItemContext();
                baseItemContext.CID = rewards[0];
                // Hero rewards use the skin icon with its step background and border. Other items
                // use their own icon.
                if (baseItemContext.IsHero)
                {
                    hero.gameObject.SetActive(true);
                    noHero.gameObject.SetActive(false);
                    var hsd = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(baseItemContext.CID+string.Empty , false , false);
                    hero.spriteName = hsd.icon;
                    stepBg.spriteName = hsd.stepBg;
                    stepBorder.spriteName = hsd.stepBorder;
                }
                else
                {
                    hero.gameObject.SetActive(false);
                    noHero.gameObject.SetActive(true);
                    noHero.spriteName = baseItemContext.Icon;
                }
                amount.text = rewards[1];

                // The collider is on only while an unclaimed reward is displayed, so tap rays
                // reach OnClick only then.
                col.enabled = true;
            }
            else
            {
                col.enabled = false;
            }
        }
        else
        {
            firstPass.SetActive(false);
            col.enabled = false;
        }
    }

    void FirstPassReward(string missionId)
    {
        if (curMissionId == missionId)
        {
            firstPass.SetActive(false);
        }
    }

    public void OnClick()
    {
        // No visible reward means nothing to claim. An unbeaten mission shows a tip instead of
        // sending the request.
        if (!firstPass.activeSelf)
        {
            return;
        }

        if (!isPass)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请通关之后再领取奖励！"));
            return;
        }

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("id", curMissionId);
        // The request carries only the mission id. The reward hides when the matching
        // FirstPassReward message arrives.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8010", dict , true);
    }
}
