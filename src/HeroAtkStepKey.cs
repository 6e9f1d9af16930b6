/// <summary>
/// Field keys for a hero attack step record: seven unturnRise and turnedRise pairs, where
/// unturnRiseN is 2n and turnedRiseN is 2n+1 (turnedRise3 is 7).
/// </summary>
public enum HeroAtkStepKey
{
    id,
    name,
    unturnRise1, turnedRise1,
    unturnRise2, turnedRise2,
    unturnRise3, turnedRise3,
    unturnRise4, turnedRise4,
    unturnRise5, turnedRise5,
    unturnRise6, turnedRise6,
    unturnRise7, turnedRise7,
}
