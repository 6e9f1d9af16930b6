/*
 * Declares the abstract base that unit creators derive from to build a unit.
 */
using UnityEngine;

public abstract class CreatorBase{

    public string id;
    public int level;

    abstract public GameObject CreateUnit();

}
