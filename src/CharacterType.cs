/*
 * Kinds of character, explicitly numbered: Player 0, Monster 1, Normal 2.
 */
using UnityEngine;

public enum CharacterType
{
    	Player = 0,
    	Monster = 1,
    	Normal = 2,
}
