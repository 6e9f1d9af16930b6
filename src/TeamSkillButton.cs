/*
 * On click, asks MainPageMgr to bring in the talent page, passing true and 2.
 */
using UnityEngine;
public class TeamSkillButton : MonoBehaviour
{
    public void OnClick()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageTalent(true, 2);
    }
}
