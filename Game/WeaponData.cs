//一级武器的数据：可装备的飞机等级，伤害（装甲为加血）和穿透
public class WeaponData
{
	/// <summary>
	/// Plain record; nothing here checks planelevel against a plane.
	/// </summary>
	public int planelevel;
	public int val;
	public int pen;
}
