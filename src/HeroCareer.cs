//英雄职业 1.tank 2.fighter 3.Magic 4.Doctor
public enum HeroCareer
{
    /// <summary>
    /// The values start at 1, so 0 is not a named career.
    /// </summary>
    Tank = 1,
    Fighter = 2,
    Magic = 3,
    Doctor = 4,
}
