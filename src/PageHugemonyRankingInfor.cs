/*
 * Row context for one ranking entry: head icon sprite name, guild name and total score, each a
 * string kept in an EZData Property and accessed through its wrapper. PageHugemonyRanking fills
 * four of these, using fallback values when a rank has no data.
 */
using UnityEngine;
using EZData;

public class PageHugemonyRankingInfor : Context
{
	private readonly Property<string> _privateHeadIconProperty = new Property<string>();
	private readonly Property<string> _privateGuildNameProperty = new Property<string>();
	private readonly Property<string> _privateProtossTotalProperty = new Property<string>();

	public Property<string> HeadIconProperty
	{
		get { return _privateHeadIconProperty; }
	}

	public string HeadIcon
	{
		get { return HeadIconProperty.GetValue(); }
		set { HeadIconProperty.SetValue(value); }
	}

	public Property<string> GuildNameProperty
	{
		get { return _privateGuildNameProperty; }
	}

	public string GuildName
	{
		get { return GuildNameProperty.GetValue(); }
		set { GuildNameProperty.SetValue(value); }
	}

	public Property<string> ProtossTotalProperty
	{
		get { return _privateProtossTotalProperty; }
	}

	public string ProtossTotal
	{
		get { return ProtossTotalProperty.GetValue(); }
		set { ProtossTotalProperty.SetValue(value); }
	}
}
