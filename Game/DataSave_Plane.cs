//飞机存储信息：是否锁住和各武器装备的编号（-1为未装备）
public struct DataSave_Plane
{
	public int islock;
	/// <summary>
	/// SetGlobalWeapon adds ArmourData[armourtype].val to the plane's base hp.
	/// </summary>
	public int armourtype;
	public int guntype;
	public int longtype;
	public int multipletype;
	public int misstype;
}
