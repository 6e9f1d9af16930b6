/*
 * Serializable view settings for one displayed character: a position and Y rotation set in the
 * inspector, plus hidden runtime state for the loaded object.
 */
using UnityEngine;

[System.Serializable()]
public class CharacterViewData
{
	public Vector3 localPosition = Vector3.zero;
	public float rotateY = 0;
  [HideInInspector] public float initialRotateY = 0;
	[HideInInspector] public GameObject characterObj_;
  [HideInInspector] public bool hideShadow = false;
  [HideInInspector] public int loadCount = 0;
  [HideInInspector] public int currentId_ = -1; // -1: unloaded, other: currentId_
}
