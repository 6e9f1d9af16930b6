/*
 * Runs one character tag button: its portrait, HP bar, cooldown overlay, warning marker and heal
 * sprite. StartCool fills the overlay and starts a countdown from cooltime. Update shrinks the
 * overlay as remainTime falls. Both times live in RALLARIX.CSecureVar wrappers behind the two
 * properties. A warning requested during the cooldown is held in warning_ and shown once the
 * countdown ends.
 */
using UnityEngine;
using System.Collections;

public class ClickTag : MonoBehaviour 
{
    public UITexture btnTexture;
    public UISlider HPBar;
    public UISlider cooltimeMask;
    public GameObject warningObject;
    public UISprite healSprite;
    public int index;

    private bool warning_;
    /// <summary>
    /// Cooldown length in seconds, read on each StartCool.
    /// </summary>
    private RALLARIX.CSecureVar<float> cooltime_ = new RALLARIX.CSecureVar<float>(30); // 30s
    private RALLARIX.CSecureVar<float> remainTime_ = new RALLARIX.CSecureVar<float>(0);

    float cooltime
    {
        get
        {
           return cooltime_.Get();
        }
        set
        {
           cooltime_.Set(value);
        }
    }

    float remainTime
    {
        get
        {
            return remainTime_.Get();
        }
        set
        {
            remainTime_.Set(value);
        }
    }

    void Start()
    {
        cooltimeMask.sliderValue = 0;
        warningObject.SetActive(false);
        healSprite.gameObject.SetActive(false);
    }

    void Update()
    {
        if (remainTime <= 0)
        {
            return;
        }
        
        remainTime -= Time.deltaTime;
       
        // The overlay shows the fraction left: 15 of 30 seconds gives 0.5.
        cooltimeMask.sliderValue = remainTime / cooltime;

        // The countdown just ended this frame, so any held warning appears now.
        if (remainTime <= 0)
        {
            warningObject.SetActive(warning_);
        }
    }

    void ChangeTagButton(int characterId)
    {
        Texture texture = ResourceManager.instance.Load("UI/character/" + characterId + ".png", typeof(Texture), false, false) as Texture;
 
        if (texture != null)
        {
            btnTexture.mainTexture = texture;
        }
        ShowWarning(false);
        healSprite.gameObject.SetActive(false);
    }

    void StartCool(float hpRate)
    {
        cooltimeMask.sliderValue = 1;
        remainTime = cooltime;
        HPBar.sliderValue = hpRate;
        StartCoroutine("HealRoutine");
    }

    IEnumerator HealRoutine()
    {
        yield return 0;
    }

    void SetHPRate(float hprate)
    {
        HPBar.sliderValue = hprate;
    }

    void AddHPRate(float addrate)
    {
        HPBar.sliderValue += addrate;
    }

    void SetTagIndex(int tagIndex)
    {
        index = tagIndex;
    }

    /// <summary>
    /// Enable changes only the overlay and the enabled flag; remainTime is left as it is.
    /// </summary>
    void Enable(bool enable)
    {
        if (enable)
        {
            cooltimeMask.sliderValue = 0;
        }
        else
        {
            cooltimeMask.sliderValue = 1;
        }

        this.enabled = enable;
    }

    public bool IsEnabled()
    {
        // A tag is ready when the overlay is empty. This reflects both the countdown and
        // Enable(false), which sets the overlay to 1.
        return cooltimeMask.sliderValue <= 0;
    }

    void ShowWarning(bool show)
    {
        warning_ = show;
        // During a cooldown only warning_ is recorded; Update shows it when the countdown reaches
        // zero.
        if (remainTime <= 0)
        {
            warningObject.SetActive(show);
        }
    }
}
