using UnityEngine;

/// <summary>
/// Holds only a value and a duration; the empty Start and Update apply nothing.
/// </summary>
public class GainAndDebuffs : MonoBehaviour
{

    /// <summary>
    /// 获取或者减少的值
    /// </summary>
    public float GainAndDebuffsValue;
    /// <summary>
    /// 时间
    /// </summary>
    public float GainAndDebuffsTime;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
