/*
 * Holds one owned character's record. Ids, experience, enchant values and item serials are kept in
 * CSecureVar wrappers and read or written through plain int and long properties. Grade, name,
 * attack type and price are not stored: each is looked up from CharacterDataManager by the
 * character id whenever it is read, so changing character changes all four.
 */
using UnityEngine;
using System;
using RALLARIX;

[System.Serializable]
public class CharacterData
{
	private CSecureVar<int> csn_ = new CSecureVar<int>(0);
	private CSecureVar<int> character_ = new CSecureVar<int>(0);
	private CSecureVar<int> exp_ = new CSecureVar<int>(0);
	private CSecureVar<int> enchant_lv_ = new CSecureVar<int>(0);
	private CSecureVar<int> enchant_pnt_ = new CSecureVar<int>(0);
	private CSecureVar<int> weapon_item_id_ = new CSecureVar<int>(0);
	private CSecureVar<int> armor_item_id_ = new CSecureVar<int>(0);
	private CSecureVar<long> weapon_isn_ = new CSecureVar<long>(0);
	private CSecureVar<long> armor_isn_ = new CSecureVar<long>(0);
	
	public int csn { get { return csn_.Get(); } set { csn_.Set(value); } }
	public int character { get { return character_.Get(); } set { character_.Set(value); } }
	public int exp { get { return exp_.Get(); } set { exp_.Set(value); } }
	public int enchant_lv { get { return enchant_lv_.Get(); } set { enchant_lv_.Set(value); } }
	public int enchant_pnt { get { return enchant_pnt_.Get(); } set { enchant_pnt_.Set(value); } }
	public long weapon_isn { get { return weapon_isn_.Get(); } set { weapon_isn_.Set(value); } }
	public long armor_isn { get { return armor_isn_.Get(); } set { armor_isn_.Set(value); } }

	/// <summary>
	/// Each read goes through CharacterDataManager.instance, so the first read builds the manager
	/// and loads its tables. An id missing from the table gives grade 0, name "Unknown" and
	/// AttackType.Defense, and the price lookup then uses grade 0.
	/// </summary>
	public int grade { get { return CharacterDataManager.GetCharacterGrade(character); } }
	public string name { get { return CharacterDataManager.GetCharacterName(character); } }
	public AttackType attackType { get { return CharacterDataManager.GetAttackType(character); } }
	public int price { get { return CharacterDataManager.GetCharacterPrice(character); } }
	
	public int randomSeed;
	public bool isNew;
}
