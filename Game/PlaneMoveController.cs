/*
 * Player flight: each frame, unless dead or game over, reads joystick or tilt input, forces a
 * climb below ground height, turns the root by clamped pitch and free yaw, banks only the body and
 * moves forward at speed.
 */
using UnityEngine;

//玩家飞机的飞行：一直向前飞，摇杆（或重力）控制俯仰和转向，飞机随转向倾斜
public class PlaneMoveController : MonoInstance<PlaneMoveController>
{
	public float speed;
	public Transform body;
	public float pitchspeed=40f;
	public float turnspeed=50f;
	public float maxpitch=60f;
	public float maxroll=45f;
	private float startspeed;
	private float pitch;
	private float yaw;

	void Start()
	{
		if(GlobalInf.CurPlayerAtt.maxspeed>0)
		{
			speed=GlobalInf.CurPlayerAtt.maxspeed;
		}
		// Kept so resetspeed can restore it after death sets speed to 0.
		startspeed=speed;
		yaw=transform.eulerAngles.y;
	}

	public void resetspeed()
	{
		speed=startspeed;
	}

	void Update()
	{
		if(plane_smothfollow.instance.isdie||GlobalInf.gameover)
		{
			return;
		}
		Vector2 axis;
		if(GlobalInf.PlaneCtrlType==GlobalInf.CtrlType.joystick)
		{
			axis=Joystick.joystickAxis;
		}
		else
		{
			// Tilt axes are swapped: tilt y steers and tilt x pitches.
			axis=new Vector2(Joystick.gravityAxis.y,Joystick.gravityAxis.x);
		}
		if(groundtrigger.triggered)
		{//低于地面高度时自动拉起
			axis.y=1;
		}
		//摇杆向上机头抬起
		pitch=Mathf.Clamp(pitch-axis.y*pitchspeed*Time.deltaTime,-maxpitch,maxpitch);
		yaw+=axis.x*turnspeed*Time.deltaTime;
		transform.rotation=Quaternion.Euler(pitch,yaw,0);
		body.localRotation=Quaternion.Euler(0,0,-axis.x*maxroll);
		transform.Translate(0,0,speed*Time.deltaTime);
	}
}
