/*
 * Tags an object with its hero camp, which MoveToCamp on DragTalentTree matches.
 */
using UnityEngine;
public class TalentCampRoot : MonoBehaviour
{
    public HeroCamp heroCamp;
}
