/*
 * Turns this transform's yaw from UI drags while the finger is down, and otherwise can turn it to
 * face the world origin. OnDragCam sets isDrag and stores the delta; isDrag stays true until
 * release, so the last delta is applied every frame until then. When not dragging and setangleflag
 * is set, LateUpdate slerps toward the origin for about one second and then clears the flag.
 */
using UnityEngine;

public class ShowtimePoint : MonoBehaviour {
	
	public Transform mTrans;
	
	bool isDrag;
	
	Vector2 dragDelta;
	
	public UIEventListener rotateAreaBtn;
	
	Vector3 dir;
	
	float mag;
	
	Quaternion lookRot;
	
	public bool setangleflag;
	
	public float angletime;
	
	private float speed = 8f;

	// Use this for initialization
	void Start ()
	{
		mTrans = transform;
		rotateAreaBtn.onPress += OnPressArea;
		rotateAreaBtn.onDrag += OnDragCam;
	}
	
	void LateUpdate()
	{
		if ( !isDrag )
		{
			if ( setangleflag )
			{
				angletime += Time.deltaTime;
				if (angletime > 1 )
				{
					angletime = 0;
					setangleflag = false;				
				}
				// Direction from this object to the world origin.
				dir = Vector3.zero - mTrans.position;
            	mag = dir.magnitude;
				// Turning is skipped when the object is almost at the origin, where the direction
				// has no usable length.
				if ( mag > 0.001f)
				{
					lookRot = Quaternion.LookRotation(dir);
        			// At 60 fps the slerp factor is 8/60 ≈ 0.13 of the remaining turn per frame;
        			// Clamp01 keeps it at most 1 on long frames.
        			mTrans.rotation = Quaternion.Slerp(mTrans.rotation, lookRot, Mathf.Clamp01(speed*Time.deltaTime));
				}
			}
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(mTrans.localEulerAngles.x,Mathf.LerpAngle(mTrans.localEulerAngles.y,mTrans.localEulerAngles.y + dragDelta.x*3,Time.deltaTime*8),mTrans.localEulerAngles.z);
		}
	}
	
	public void OnDragCam(GameObject obj, Vector2 delta)
	{
		dragDelta = delta;
		isDrag = true;
	}
	
	public void OnPressArea(GameObject obj,bool press)
	{
		if (!press)
		{
			// Releasing clears both the delta and isDrag, so the drag turn stops and face-origin
			// mode can run again.
			dragDelta = Vector2.zero;
			isDrag = false;
		}
	}
}
