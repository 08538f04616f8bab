//关卡的一个星级任务
public class LevelStar
{
	public TaskType type;
	public int sontype;
}
