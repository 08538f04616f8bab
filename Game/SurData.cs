//生存模式一个难度的数据，每一波一项
public class SurData
{
	/// <summary>
	/// One entry per wave; planelist[curwave] is passed to spawnplanes for that wave.
	/// </summary>
	public int[] planelist;
	public int[] explist;
	public int[] moneylist;
	public int[] gemlist;
	public int[] piecelist;
	public int[] gailvlist;
}
