/*
 * Lobby sound cues, numbered from 0 in declaration order: page switching and panels, task results,
 * hero and equipment upgrades, dice and matrix, awards, sweeps, and purchase success; adding a cue
 * mid-list renumbers every cue after it.
 */
using UnityEngine;

public enum LobbyAudioType
{
    SwitchAudio,
    TaskFailAudio,
    TaskSuccess,
    HeroAscendingOrder,
    EquipAscendingOrder,
    OpenPlane1,
    OpenPlane2,
    OpenPlane3,
    SelectHero,
    SelectEquipment,
    GetReward,
    ClosePage,
    HeroStarUp,
    HeroAdvance,
    SkillLevelUp,
    HeroInjectionEnergy,
    HeroInjectionEngergyHit,
    ThrowDice,
    RotationMatrix,
    CommonAward,
    SpecialAward,
    SceneSweep,
    EquipStrengthen,
    EquipAdvance,
    EquipEnchant,
    EquipClick,
    PurchaseSuccess,
}
