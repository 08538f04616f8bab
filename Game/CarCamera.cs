/*
 * Each LateUpdate turns this object to face target. LateUpdate runs after the frame's movement
 * updates, so the camera sees the target's final position for that frame.
 */
using UnityEngine;

// changes the camera view for the player vehicle.
public class CarCamera : MonoBehaviour {
	
	public Transform target;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;

	private float wantedRotationAngle;
	private float wantedHeight;
	private float currentRotationAngle;
	private float currentHeight;
	
	private Quaternion currentRotation;
	private Transform m_Transform;
	
	Vector3 temppos;

	void Awake()
	{
		// Cached so LateUpdate does not look up the transform every frame.
		m_Transform = transform;
	}

	void LateUpdate () {
		m_Transform.LookAt(target);
	}
}
