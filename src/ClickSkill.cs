/*
 * Handles taps on a skill button for the character in the first player slot. OnClick lets the
 * skill fire only when the game is running and unpaused, the button is not cooling down, and the
 * skill manager allows it. UpdateSkillCooltime and Enable drive the cooldown slider, the seconds
 * label and the ready icon. The "ChangeSkillIcon" message swaps in new on and off icons and clears
 * the cooldown display. Helpers scan LevelManager.instance.Players to find or count characters.
 */
using UnityEngine;

public class ClickSkill : MonoBehaviour
{
    public UITexture onTexture;
    public UITexture offTexture;
    public UISlider slider;
    public UILabel label;

    private int skillIndex_;
    private int CurrentSkillNumberFirst = 0;

    private int CurrentSkillNumberSecond = 0;

    private float Temps = 0;

    private bool StartAutoReleaseSkill = true;

    private ControlAutoFight controlAutoFight = null;

    void Start()
    {
        controlAutoFight = GameObject.FindObjectOfType<ControlAutoFight>();
        // Subscribed here and removed in OnDestroy, so a destroyed button is never called through
        // the messenger.
        Messenger<Texture>.AddListener("ChangeSkillIcon", ChangeSkillIcon);
    }
    void OnDestroy()
    {
        Messenger<Texture>.RemoveListener("ChangeSkillIcon", ChangeSkillIcon);
    }

    void Awake()
    {
    }

    public void OnClick()
    {

        if (IsGameOver())
        {
            return;
        }

        if (Time.timeScale <= 0)
        {
            return;
        }

        // The slider is visible only while delta > 0 in UpdateSkillCooltime, so a visible slider
        // means the skill is still cooling down.
        if (slider.gameObject.activeSelf)
        {
            return;
        }

        AI ai = null;

        ai = LevelManager.instance.PosOnePlayer.GetComponentInChildren<AI>();

        if (ai == null)
        {
            return;
        }

        if (ai.GetRootGameObject() != null)
        {
            // Only skills that are neither heal nor purify reach SetToFightEnemy; heal and purify
            // skills skip it.
            if (!ai._skillManager.GetIsAddBlood(skillIndex_))
            {
                if (!ai._skillManager.GetIsPurify(skillIndex_))
                {
                    SetToFightEnemy();
                }
            }
        }

        // Heal and invincible skills may be refused by the skill manager here, so the click ends
        // without using the skill.
        if (!ai._skillManager.IsCanAutoHeal(skillIndex_))
        {
            return;
        }

        //判断是否是无敌技能，且此技能是否 可以使用
        if (!ai._skillManager.IsCanAutoInvincible(skillIndex_))
        {
            return;
        }

        if (ai.IsSilence)
        {
            return;
        }

        ai.UseSkill(skillIndex_);
    }

    bool IsGameOver()
    {

        // Mirrors LevelManager.instance.IsGameOvers.
        bool IsGameOverFlag = false;

        if (LevelManager.instance.IsGameOvers)
        {
            IsGameOverFlag = true;
        }

        return IsGameOverFlag;
    }

    //----------------------------判断是否需要加血技能
    bool IsNeedPurify()
    {

        // Returns true when at least one player's AI has a non-null RecordInjuryAI.
        bool IsNeed = false;

        GameObject[] go = LevelManager.instance.Players;

        int NeedCure = 0;

        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].GetComponentInChildren<AI>().RecordInjuryAI != null)
            {
                NeedCure++;
            }
        }

        if (NeedCure > 0)
        {
            IsNeed = true;
        }
        else
        {
            IsNeed = false;
        }

        return IsNeed;
    }

    /// <summary>
    /// Counts players whose current hp is at or above MaxHp, so a living but wounded character is
    /// not counted.
    /// </summary>
    public int LiveGameRoleNumber()
    {

        int LiveNumber = 0;

        GameObject[] go = LevelManager.instance.Players;

        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].GetComponentInChildren<AI>().status.hp >= go[i].GetComponentInChildren<AI>().MaxHp)
            {
                LiveNumber += 1;
            }
        }

        return LiveNumber;
    }
    //--------------------------------获取指定角色的skillmanager
    private SkillManager GetSkillManager(int PositionCode)
    {

        SkillManager skillManager = null;

        GameObject[] go = LevelManager.instance.Players;

        for (int i = 0; i < go.Length; i++)
        {

            AI ai = go[i].GetComponentInChildren<AI>();

            if (ai != null)
            {

                if (ai.status.hp > 0)
                {
                    if (ai._aniCtrl.PositionCode == PositionCode)
                    {

                        skillManager = go[i].GetComponentInChildren<SkillManager>();

                        return skillManager;
                    }
                }
            }
        }

        return skillManager;
    }
    //------------------------------------获取指定位置的角色
    public AI GetAIByPositionCode(int PositionCode)
    {

        AI ai = null;

        GameObject[] go = LevelManager.instance.Players;

        for (int i = 0; i < go.Length; i++)
        {

            AI ais = go[i].GetComponentInChildren<AI>();

            if (ais != null)
            {

                if (ais.status.hp > 0)
                {

                    if (ais._aniCtrl.PositionCode == PositionCode)
                    {

                        if (ais.status.hp > 0)
                        {

                            ai = ais;

                            return ai;
                        }
                    }
                }
            }
        }

        return ai;
    }

    //---------------------------------------获取存活人数
    public int LiveGameNuber()
    {

        int LiveNumber = 0;

        GameObject[] go = LevelManager.instance.Players;

        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].GetComponentInChildren<AI>().status.hp > 0)
            {
                LiveNumber++;
            }
        }

        return LiveNumber;
    }

    //----------------------------------//在这里改变技能Icon
    public void ChangeSkillIcon(Texture texture)
    {

        // A null texture, or the one already shown, leaves the button untouched, including its
        // cooldown state.
        if (null != texture && texture != onTexture.mainTexture)
        {

            if (null != texture)
            {

                onTexture.mainTexture = texture;
                onTexture.transform.localScale = Vector3.one;

                // The off icon is loaded by replacing every "on" in the texture name with "off",
                // so "fire_on" looks for "UI/skillIcons/fire_off.png".
                Texture texture2 = ResourceManager.instance.Load("UI/skillIcons/" + texture.name.Replace("on", "off") + ".png", typeof(Texture), false, true) as Texture;

                offTexture.mainTexture = texture2;
                offTexture.transform.localScale = Vector3.one;

            }

            // A new icon starts ready: the slider and label are cleared and the cooldown overlay
            // is hidden.
            slider.value = 0;
            label.text = string.Empty;
            slider.gameObject.SetActive(false);
        }
    }

    void SetSkillIndex(int skillIndex)
    {
        skillIndex_ = skillIndex;
    }

    /// <summary>
    /// delta is the fraction of the cooldown left, 0 for ready and 1 for just used. The label shows
    /// seconds left: with coolTime 10 and delta 0.34, it shows RoundToInt(3.4) = 3.
    /// </summary>
    void UpdateSkillCooltime(float delta)
    {
        slider.value = delta;
        slider.gameObject.SetActive(delta > 0);
        onTexture.gameObject.SetActive(delta <= 0);

        // The slider and icon are already updated when no character is found, so only the label is
        // skipped.
        AI ai = GetCurrentRoleAI();
        if (ai == null)
        {
            return;
        }
        float skillCoolTime = ai._skillManager.skillList[skillIndex_].coolTime;
        if (delta > 0)
        {
            label.text = Mathf.RoundToInt(skillCoolTime * delta).ToString();
        }
        else
        {
            label.text = string.Empty;
        }
    }

    void Enable(bool enable)
    {
        if (enable)
        {
            // Passing 0 shows the ready icon. Passing 1 shows a full cooldown with the skill's
            // whole coolTime on the label.
            UpdateSkillCooltime(0);
        }
        else
        {
            UpdateSkillCooltime(1.0f);
        }
        this.enabled = enable;
    }

    AI GetCurrentRoleAI()
    {
        AI ai = null;

        if (LevelManager.instance.PosOnePlayer != null)
        {
            ai = LevelManager.instance.PosOnePlayer.GetComponentInChildren<AI>();
        }

        return ai;
    }

    public void SetToFightEnemy()
    {

        AI ai = GetCurrentRoleAI();
    }

}
