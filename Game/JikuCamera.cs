/*
 * Controls a showcase camera pivot. After Awake it is locked: postra turns slowly around world y,
 * and the pitch eases from lerpRotationY back to level. startfun plays "showplane" forward and
 * schedules startset, which unlocks the camera and reads the current angles. While unlocked,
 * one-finger drags change yaw and pitch; the last drag keeps turning the view and slows down after
 * the finger lifts, and doRotate limits pitch to -30..10. ResetRotate cancels a pending unlock,
 * locks again and plays the animation backwards.
 */
using UnityEngine;

public class JikuCamera : MonoBehaviour
{
	public Transform m_trans;
	
	float sensitivityX = 0.5f;
	
	float sensitivityY = 0.5f;
	
	public float speedx;
	
	public float speedy;
	
	public float rotationX = 0;
	
	public float rotationY = 0;
	
	float preRotationX= 0;
	
	float preRotationY= 0;
	
	public float lerpRotationX;
	
	public float lerpRotationY;
	
	public bool flag ;
	
	public bool lockCamera;
	
	public float lerpPercent;
	
	public Animation startanima;
	
	public Transform postra;
	
	// Use this for initialization
	void Awake ()
	{
		lockCamera = true;
	}
	
	public void startfun()
	{
		startanima["showplane"].time = 0;
		startanima["showplane"].speed = 1;
		startanima.Play();
		// The unlock is scheduled for the moment the forward clip finishes.
		Invoke("startset",startanima.clip.length);
	}
	
	public void startset()
	{
		lockCamera = false;
		rotationX = m_trans.localEulerAngles.y;
		rotationY = m_trans.localEulerAngles.x;
		// localEulerAngles reports 0..360, so a reading of 350 becomes 10 here.
		if (rotationY > 180)
		{
			rotationY = 360 - rotationY;	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (lockCamera)
		{
			postra.Rotate(0,-5*Time.deltaTime,0,Space.World);
			
			// Once the ease is complete, only the postra spin goes on.
			if (lerpPercent >= 1)
				return;
			
        	// At 1.5 per second the pitch returns to level in about 0.67 s.
        	lerpPercent += Time.deltaTime * 1.5F;
			
			if (lerpPercent >= 1)
		        lerpPercent = 1;
			rotationY = Mathf.Lerp(lerpRotationY,0,lerpPercent);
			// Yaw is held at rotationX while only the pitch is eased.
			m_trans.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		    m_trans.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
			
			return;
		}
		
		// Keeps yaw within one turn so it does not grow without bound.
		rotationX = rotationX%360;
		
		if (Input.touchCount > 0)
		{
			
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				preRotationX = rotationX;
				preRotationY = rotationY;
				
				// Jumps of 100 pixels or more are ignored; speedx and speedy then come out as 0,
				// so they add no momentum.
				if (Input.GetTouch(0).deltaPosition.magnitude < 100)
				{
					rotationX += Input.GetTouch(0).deltaPosition.x * sensitivityX;
		       		rotationY += Input.GetTouch(0).deltaPosition.y * sensitivityY;
				}
				speedx = rotationX - preRotationX;
				speedy = rotationY - preRotationY;
				flag = false;
			}
		} 
		
	
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				flag = true;
			}
		}
		
		if (flag )
		{
			rotationX += speedx;
		    rotationY += speedy;
			// Each frame keeps 95% of the speed; a 4-degree step drops to about 0.18 after 60
			// frames.
			speedx -= speedx/20f;
			speedy -= speedy/20f;
		}
		
	    doRotate();
	}
	
	void doRotate()
	{
		if (rotationY < -30)
		{
			rotationY = -30;
		}
		else if (rotationY > 10 )
		{
			rotationY = 10;
		}
		
	    m_trans.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
	    m_trans.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
	}
	
	public void ResetRotate()
	{
		CancelInvoke();		//入场动画未完时不再解锁
		lockCamera = true;
		lerpRotationX = rotationX;
		lerpRotationY = rotationY;
		lerpPercent = 0;
		speedx = 0;
		speedy = 0;
		endanima();
	}
	
	public void endanima()
	{
		// Starting at the clip's end with speed -1 plays the entry animation in reverse.
		startanima["showplane"].time = startanima.clip.length;
		startanima["showplane"].speed = -1;
		startanima.Play();
	}
}
