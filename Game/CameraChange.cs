/*
 * Keeps a static reference to the first instance, exposing the camera transform and CarCamera;
 * OnDestroy clears it.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour {
	
	public static CameraChange instance;
	
	public Transform cam;

	public CarCamera camC;
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;	
		}
	}
	
	void OnDestroy()
	{
		if (instance != null)
		{
			instance = null;
		}
	}
}
