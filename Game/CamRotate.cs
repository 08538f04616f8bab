/*
 * Turns this transform about its local y axis from drag events on a UI area. OnDragCam stores the
 * delta, and LateUpdate applies it once and then clears isDrag, so rotation only happens in frames
 * that received a drag.
 */
using UnityEngine;

public class CamRotate : MonoBehaviour
{
	bool isDrag;
	
	Vector2 dragDelta;
	
	public UIEventListener rotateAreaBtn;
	
	public Transform tempTarget;
	
	void Start ()
	{
		rotateAreaBtn.onPress += OnPressArea;
		rotateAreaBtn.onDrag += OnDragCam;
		tempTarget = transform;
	}
	
	void LateUpdate()
	{
		rotateFun();
		isDrag = false;
	}
	
	public void  rotateFun()
	{
		if (isDrag )
		{
			// Example: a delta x of 10 asks for 30 degrees; at 60 fps the factor is 8/60 ≈ 0.13,
			// so about 4 degrees are applied this frame.
			tempTarget.localRotation = Quaternion.Euler(tempTarget.localEulerAngles.x,Mathf.Lerp(tempTarget.localEulerAngles.y,tempTarget.localEulerAngles.y + dragDelta.x*3,Time.deltaTime*8),tempTarget.localEulerAngles.z);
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
			dragDelta = Vector2.zero;
	}
}
