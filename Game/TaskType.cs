//关卡星级任务的种类
public enum TaskType
{
	/// <summary>
	/// In check_star, depletion, latent and speed only need the level won.
	/// </summary>
	depletion,
	left,
	destroy,
	protect,
	time,
	latent,
	speed
}
