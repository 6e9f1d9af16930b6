/*
 * Root bound context holding the battle map point items that BattleMapScene fills in order.
 */
using UnityEngine;
using EZData;

public class BattleMapSceneContext : Context{

    private readonly Collection<BattleMapContextItem> _privateItems = new Collection<BattleMapContextItem>(false);
    public Collection<BattleMapContextItem> Items { get { return _privateItems; } }

}
