//提示框的种类
public enum hitinfoid
{
	/// <summary>
	/// Implicit values: rank is 0 and garageweapon is 1.
	/// </summary>
	rank,
	garageweapon
}
