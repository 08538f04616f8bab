//进入菜单场景时先打开的界面
public enum BeginShow
{
	main,
	level,
	/// <summary>
	/// Opens the battle and level screens, then the energy page of the shop.
	/// </summary>
	level_energy,
	garage
}
