//飞机的武器属性：机枪和导弹的伤害、穿透，以及是否带诱导弹
public class WeaponAtt
{
	/// <summary>
	/// machgun is the player's damage per bullet in plane_smothfollow.
	/// </summary>
	public int machgun;
	public int machgun_pen;
	public int missile;
	public int missile_pen;
	public bool havemiss;
}
