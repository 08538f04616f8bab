//掉落：碎片编号（-1 不掉）和百分比概率
public class DropItem
{
	public int dropid = -1;
	public int gailv;
}
