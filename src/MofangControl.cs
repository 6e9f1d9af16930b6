/*
 * A two-state animated object. PlayIdle loops the "idle" clip with the idle effect shown. PlayOpen
 * plays "open" once, swaps to the explosion effect and restarts its particles. SetParentPanel
 * hands a UIPanel and a queue offset to the attached NguiParticle.
 */
using UnityEngine;

public class MofangControl : MonoBehaviour
{
	//特效控制烟雾出现
    public Animation mofangAnim;

    //用于判断幕间效果
    public GameObject idleEffect;
    public GameObject explosionEffect;

    private NguiParticle nguiParticle;
    private ParticleSystem[] explosionParticles;

    void Awake()
    {
        nguiParticle = GetComponent<NguiParticle>();
        // The true flag includes inactive children, so the particles are found while
        // explosionEffect is still hidden.
        explosionParticles = explosionEffect.GetComponentsInChildren<ParticleSystem>(true);
    }

    void Start()
    {
        // The object starts in the idle state.
        PlayIdle();
    }


    public void PlayIdle()
    {
        // Both states activate the object first, so either can be played after it was hidden.
        gameObject.SetActive(true);
        idleEffect.SetActive(true);
        explosionEffect.SetActive(false);

        mofangAnim["idle"].wrapMode = WrapMode.Loop;
        mofangAnim.Play("idle");
    }

    public void PlayOpen()
    {
        gameObject.SetActive(true);
        idleEffect.SetActive(false);
        explosionEffect.SetActive(true);

        mofangAnim["open"].wrapMode = WrapMode.Once;
        mofangAnim.Play("open");

        foreach (var particle in explosionParticles)
        {
            // Entries destroyed since Awake are skipped.
            if (particle)
            {
                particle.renderer.enabled = true;
                // Clear before Play restarts the burst from empty instead of adding to old
                // particles.
                particle.Clear();
                particle.Play();
            }
        }
    }

    public void SetParentPanel(UIPanel panel)
    {
        nguiParticle.offsetQueue = 1;
        nguiParticle.parentPanel = panel;
    }
}
