/*
 * A StateCondition that carries an extra distance value.
 */
using UnityEngine;

public class Condition_Distance : StateCondition
{
	public float distance;
}
