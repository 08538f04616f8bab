//飞机的购买数据：unlocklevel 为需要的军衔（-1 一开始就有），unlocktype 0 钻石 1 金币 2 碎片
public class plane_buy
{
	public int id;
	public string name;
	public int level;
	public int hp;
	public float star;
	public int weapons;
	public int unlocklevel;
	public int unlocktype;
	public int unlocknum;
}
