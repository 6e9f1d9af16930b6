/*
 * Serializable buff data that adds a list of ActionBuffType entries to what BuffDataBase already
 * holds.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class ControllerActionModel : BuffDataBase
{
    public List<ActionBuffType> ActionBuffs;
}
