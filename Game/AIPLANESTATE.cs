//飞机AI的状态
public enum AIPLANESTATE
{
	patrol,
	flyto,
	fight,
	avoid,
	/// <summary>
	/// The first batch of planes starts here; all other planes start in flyto.
	/// </summary>
	guide
}
