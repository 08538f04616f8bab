/*
 * Steers the player's camera rig from input during play and runs a scripted camera fly-out when
 * the player dies. In play, LateUpdate reads joystick or tilt axes, scales them by angleX and
 * angleY, and eases this transform's local pitch and yaw toward them. diedmove must be called
 * first to start the death sequence: it sets isdied and diedflag, records where camtra starts and
 * an offset beside and above the body, and hides the aim UI. Update then flies camtra along that
 * offset while easing its look point onto the body, and afterwards circles it sideways. reset puts
 * camtra back to its saved local position and shows the aim again.
 */
using UnityEngine;
using System.Collections;

public class CamMove : MonoBehaviour
{
	public Transform body;
	
	/// <summary>
	/// Set by diedmove and cleared only by reset; while true, LateUpdate leaves the rig alone and a
	/// second diedmove call does nothing.
	/// </summary>
	public bool isdied;
	
	public float angleX;
	
	public float angleY;
	
	Transform m_transform;
	
	public float rotate_xdiss;
	
	float angle_curx;
	
	float target_curx;
	
	float target_cury;
	
	float angle_cury;
	
	public Transform camtra;
	
	Vector3 cam_startpos;
	
	/// <summary>
	/// Turns on the death fly-out in Update; reset clears it together with isdied.
	/// </summary>
	bool diedflag;
	
	Vector3 sidedir;
	
	Vector3 dircam;
	
	Vector3 startpos;
	
	float movetime = 0;
	
	float rotatespeed;
	
	Vector3 lookpos;
	
	// Use this for initialization
	void Start ()
	{
		m_transform = transform;
		// Saved local offset that reset restores after the death sequence has moved camtra in
		// world space.
		cam_startpos = camtra.localPosition;
	}
	
	void Update()
	{
		if (diedflag)
		{
			movetime += Time.deltaTime;
			lookpos = Vector3.Lerp(lookpos,body.position,Time.deltaTime*8);
			camtra.LookAt(lookpos);
			if (movetime <= 1.4f)
			{
				// Progress is movetime/1.5, so when this phase ends at 1.4 s the camera has
				// covered about 93% of dircam, not all of it.
				camtra.position = startpos + movetime/1.5f*dircam;	
			}
			else if (movetime <= 4)
			{
				// Sideways drift of 20 units per second along the camera's own x axis; the LookAt
				// above keeps it aimed at the body, so the result is an orbit.
				camtra.Translate(rotatespeed*Time.deltaTime,0,0,Space.Self);
			}
		}
	}
	
	void LateUpdate()
	{
		// Input steering stops on ground contact, death or game over, so the death camera is not
		// fought by player input.
		if (groundtrigger.triggered || isdied || GlobalInf.gameover)
			return;
		if (GlobalInf.PlaneCtrlType == GlobalInf.CtrlType.joystick)
		{
			// Example: joystick y = 1 with angleX = 30 gives a target pitch of -30 degrees; in
			// tilt mode x drives pitch and y drives yaw instead.
			target_curx = -Joystick.joystickAxis.y*angleX;
			target_cury = -Joystick.joystickAxis.x*angleY;
		}
		else
		{
			target_curx = -Joystick.gravityAxis.x*angleX;
			target_cury = -Joystick.gravityAxis.y*angleY;
		}
		
		angle_curx = m_transform.localEulerAngles.x;
		
		angle_cury = m_transform.localEulerAngles.y;
		
		// LerpAngle takes the short way round, so a reading of 350 moves toward a target of -10
		// without spinning through 180.
		angle_curx = Mathf.LerpAngle(angle_curx,target_curx,Time.deltaTime*rotate_xdiss);
		
		angle_cury = Mathf.LerpAngle(angle_cury,target_cury,Time.deltaTime*rotate_xdiss);
		
		m_transform.localRotation = Quaternion.Euler(angle_curx,angle_cury,0);
	}
	
	/// <summary>
	/// Coroutine form of the death sequence: it holds movetime at 1.5 so the camera stops exactly
	/// at startpos + dircam, then orbits for 2 s; each step only moves the camera while isdied is
	/// true.
	/// </summary>
	IEnumerator dieanima()
	{
		float t = 0;
		while (t < 1.5f)
		{
			if (isdied)
			{
				movetime += Time.deltaTime;
				lookpos = Vector3.Lerp(lookpos,body.position,Time.deltaTime*5);
				camtra.LookAt(lookpos);
				
				if (movetime > 1.5f)
					movetime = 1.5f;
				camtra.position = startpos + movetime/1.5f*dircam;	
			}
			
			yield return 0;
			t += Time.deltaTime;	
		}
		
		t = 0;
		while (t < 2f)
		{
			if (isdied)
			{
				camtra.LookAt(lookpos);
				camtra.Translate(rotatespeed*Time.deltaTime,0,0,Space.Self);
			}
			yield return 0;
			t += Time.deltaTime;	
		}
	}
	
	public void diedmove()
	{
		if (isdied)
			return;
		isdied = true;
		sidedir = body.right;
		// The right vector is flattened onto the ground plane; when it points upward, both the
		// side offset and the orbit direction are flipped.
		if (sidedir.y > 0)
		{
			sidedir.y = 0;
			sidedir = - sidedir.normalized;
			rotatespeed = -20;
		}
		else
		{
			sidedir.y = 0;
			sidedir = sidedir.normalized;
			rotatespeed = 20;
		}
		UIController.instance.disPlayeraim();
		plane_smothfollow.instance.set_speedpos();
		startpos = camtra.position;
		movetime = 0f;
		// Offset from the camera's current position to a point 30 units above the body and 50
		// units to the chosen side.
		dircam = body.position + Vector3.up * 30 + sidedir*50 - camtra.position;
		// The look point starts at the rig's parent and is eased toward the body each frame, so
		// the view turns smoothly instead of snapping.
		lookpos = camtra.parent.position;
		diedflag = true;
		
	}
	
	public void reset()
	{
		isdied = false;
		diedflag = false;
		camtra.localPosition = cam_startpos;
		camtra.LookAt(m_transform);
		UIController.instance.appearPlayeraim();
	}

}
