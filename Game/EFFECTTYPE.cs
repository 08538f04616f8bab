//特效种类
public enum EFFECTTYPE
{
	youdaodan,
	/// <summary>
	/// AIController.diedfun requests this type for a dead plane's explosion.
	/// </summary>
	explosion
}
