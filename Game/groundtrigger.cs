/*
 * Updates the static flag each frame; Awake clears it for a new scene.
 */
using UnityEngine;

//玩家飞机低于地面高度时 triggered 为真（飞机自动拉起，镜头不晃）
public class groundtrigger : MonoBehaviour
{
	public static bool triggered;
	public float groundheight=100f;

	void Awake()
	{
		triggered=false;
	}

	void Update()
	{
		triggered=transform.position.y<groundheight;
	}
}
