/*
 * Empty data context for a bounty info page, with no members.
 */
using EZData;
using UnityEngine;

public class PageShowBountyInfoContext : Context
{
}
