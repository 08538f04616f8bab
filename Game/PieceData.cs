//碎片：type 0 飞机 1 装甲 2 机枪 3 远程导弹 4 多目标导弹 5 诱导弹
public class PieceData
{
	public int id;
	public int type;
	public string description;
}
