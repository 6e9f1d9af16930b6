/*
 * Serializable pairing of a prefab to drop with its DropObjectType.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class DropDownObjectModel
{
    public GameObject DropGameObject;
    public DropObjectType DropType;
}
