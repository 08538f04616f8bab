/*
 * Each frame turns touches into static axes readable anywhere. A left-half touch becomes a stick
 * vector measured from where it first went down, scaled by radius and capped at length 1. Any
 * active right-half touch sets isfire. gravityAxis is the accelerometer, clamped per axis.
 */
using UnityEngine;

//触屏摇杆：左半屏按下处为中心，拖动得到摇杆方向；按住右半屏开火；重力模式读手机倾斜
public class Joystick : MonoBehaviour
{
	public static Vector2 joystickAxis;
	//横屏时 x 是前后倾斜（俯仰），y 是左右倾斜（转向）
	public static Vector2 gravityAxis;
	public static bool isfire;
	//拖到这个像素距离时摇杆推满
	public float radius=80f;
	private Vector2 center;
	private bool holding;

	void Awake()
	{
		joystickAxis=Vector2.zero;
		gravityAxis=Vector2.zero;
		isfire=false;
	}

	void Update()
	{
		bool stick=false;
		isfire=false;
		for(int i=0;i<Input.touchCount;i++)
		{
			Touch touch=Input.GetTouch(i);
			bool down=touch.phase!=TouchPhase.Ended && touch.phase!=TouchPhase.Canceled;
			if(touch.position.x>=Screen.width/2)
			{
				isfire|=down;
				continue;
			}
			if(down)
			{
				if(!holding)
				{//按下的地方是摇杆中心
					center=touch.position;
				}
				stick=true;
				// Dragging 40 pixels right with radius 80 gives (0.5,0), and 120 pixels gives 1.5,
				// which is normalised to 1. If several left touches are down, the last one
				// processed sets the axis.
				joystickAxis=(touch.position-center)/radius;
				if(joystickAxis.magnitude>1)
				{
					joystickAxis=joystickAxis.normalized;
				}
			}
		}
		holding=stick;
		if(!stick)
		{
			joystickAxis=Vector2.zero;
		}
		gravityAxis=new Vector2(Mathf.Clamp(Input.acceleration.x,-1,1),Mathf.Clamp(Input.acceleration.y,-1,1));
	}
}
