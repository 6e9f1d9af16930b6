using EZData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binding context for the bounty info page; it adds no members.
/// </summary>
public class PageShowBountyInfoContext : Context
{
}
