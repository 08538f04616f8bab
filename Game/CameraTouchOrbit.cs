/*
 * Turns this transform around the world up axis from one-finger swipes once enabled. Setting
 * isfirst asks Update to zero the rotation and enable swiping on the next frame. LateUpdate adds
 * horizontal finger movement to x, clamps it, and eases the rotation toward a yaw of -x.
 */
using UnityEngine;

public class CameraTouchOrbit : MonoBehaviour {
	
	public static CameraTouchOrbit instance;
	
	public float xMinLimit;

	public float xMaxLimit;
	
	private float ratio = 0.5f;

	float x = 0.0f;

	float y = 0.0f;
	
	Vector2 touchDeltaPosition;
	public bool istrue;
	public bool isfirst = false;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;	
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isfirst)
		{
			reset();
			istrue = true;
			isfirst = false;
		}
	}
	
	void LateUpdate ()
 	{	
		if (istrue && Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				touchDeltaPosition = Input.GetTouch(0).deltaPosition;
				// With ratio 0.5, a 20-pixel swipe adds 10 degrees.
				x += touchDeltaPosition.x * ratio;
  				y -= touchDeltaPosition.y * ratio;
				x = ClampAngle(x, xMinLimit, xMaxLimit);
				Quaternion rotation = Quaternion.Euler(0, -x, 0);
				
				transform.rotation = Quaternion.Lerp( transform.rotation,rotation, Time.deltaTime*3f);
			}
		}
 	}
	
	public void reset(){
		transform.rotation = Quaternion.Euler(0,0,0);
		// Right after zeroing the rotation these read back as 0, so accumulation restarts from
		// facing forward.
		x = transform.eulerAngles.y;
  		y = transform.eulerAngles.x;
	}
	
	/// <summary>
	/// Wraps by one turn only when outside ±360, then clamps; for example 370 becomes 10 before the
	/// limits are applied.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
