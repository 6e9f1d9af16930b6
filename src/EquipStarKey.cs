/// <summary>
/// Field keys for an equipment star record: star, material, and up and down rates.
/// </summary>
public enum EquipStarKey
{
	star,
    matiral,
	upRate,
	downRate,
}
