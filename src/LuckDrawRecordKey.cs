/*
 * Field keys for a luck draw record: nickname, rewards and time.
 */
using UnityEngine;

public enum LuckDrawRecordKey
{
    nickname,
	rewards,
	time,
}
