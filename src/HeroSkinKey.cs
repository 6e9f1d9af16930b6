/// <summary>
/// Field keys for a hero skin record: hero, model, icon, unlock and awake fields, text, attribute
/// bonus, duration, order, chip cost, audio and skins.
/// </summary>
public enum HeroSkinKey
{
    id,//id
    heroId,

    model,
    icon,
    borderLv,
    unlockLv,
    awakeModel,
    getWay,
    name,
    describe,
    attrAdd,
	allTime,
    idChange,
    order,
    isComplete,
    chipCost,
    audioName,
    skins,
}
