/// <summary>
/// Holds one ranking entry. nick, img_url and block_info are plain fields. rank, score, usn and
/// character are kept in RALLARIX.CSecureVar&lt;int&gt; wrappers and are read or written only
/// through Get and Set in the matching properties.
/// </summary>
public class UserRankData
{
	public string nick;
	public string img_url;
	public bool block_info;


	private RALLARIX.CSecureVar<int> rank_       = new RALLARIX.CSecureVar<int>();
	private RALLARIX.CSecureVar<int> score_      = new RALLARIX.CSecureVar<int>();
	private RALLARIX.CSecureVar<int> usn_        = new RALLARIX.CSecureVar<int>();
	private RALLARIX.CSecureVar<int> character_  = new RALLARIX.CSecureVar<int>();


	public int rank
	{ get { return rank_.Get()     ; } set { rank_.Set(value)      ;} }
	public int score
	{ get { return score_.Get()    ; } set { score_.Set(value)     ;} }
	public int usn
	{ get { return usn_.Get()      ; } set { usn_.Set(value)       ;} }
	public int character
	{ get { return character_.Get(); } set { character_.Set(value) ;} }

}
