//武器解锁信息
public struct weaponlock
{
	/// <summary>
	/// A struct: assigning it copies, so edits to a copy stay local.
	/// </summary>
	public int islock;
	public int curlv;
}
