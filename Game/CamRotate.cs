using UnityEngine;

public class CamRotate : MonoBehaviour
{
	bool isDrag;
	
	Vector2 dragDeta;
	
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
			tempTarget.localRotation = Quaternion.Euler(tempTarget.localEulerAngles.x,Mathf.Lerp(tempTarget.localEulerAngles.y,tempTarget.localEulerAngles.y + dragDeta.x*3,Time.deltaTime*8),tempTarget.localEulerAngles.z);
		}
	}
	
	public void OnDragCam(GameObject obj, Vector2 deta)
	{
		dragDeta = deta;
		isDrag = true;
	}
	
	public void OnPressArea(GameObject obj,bool press)
	{
		if (!press)
			dragDeta = Vector2.zero;
	}
}
