//飞机的属性：速度、血量和武器
public class Attribute
{
	/// <summary>
	/// Player attributes set this to the garage plane, while FriendPool sets it to a fri_names
	/// index.
	/// </summary>
	public int planeindex;
	public float maxspeed;
	public int curhealatt;
	public WeaponAtt curweapon = new WeaponAtt();
}
