/*
 * Parts of a hero icon: icon, background and box, numbered 0 to 2.
 */
using UnityEngine;

public enum HeroIconInfor
{
    HeroIcon,
    HeroBg,
    HeroBox,
}
