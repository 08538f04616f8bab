//结算用的战绩，planeindex 为名字编号，-1 是玩家
public class planefightinfo
{
	public int planeindex;
	public fightinfo selfinfo;
}
