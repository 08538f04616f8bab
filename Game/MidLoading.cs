using UnityEngine;
//过渡场景（场景1）：下一帧载入 loadlevel 指定的场景（0 菜单，2 游戏）
public class MidLoading : MonoBehaviour
{
	public static int loadlevel = 0;

	void Update()
	{
		Application.LoadLevel(loadlevel);
	}
}
