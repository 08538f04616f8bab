/*
 * Rotates a dial to match a value and shows only the tick sprites near its angle.
 */
using UnityEngine;

public class TickMove : MonoBehaviour {

	public Transform m_transform;
	
	public UISprite[] ticks;
	
	public float rotationZ;
	
	public float maxval;
	
	public bool isspeed;
	
	void Start () {
		m_transform = transform;
	}
	
	public void scrollmove(float val){
		
		if(val<0) 
			return;
		
		if(isspeed){
			// In speed mode, a val of 8 times maxval gives 50 degrees. Tick i sits at -20 + 10i
			// and shows when it is within 30 degrees, so at 0 degrees ticks 0 to 4 show.
			rotationZ = val/8.0f/maxval*50;
		
			m_transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotationZ));
			
			for(int i = 0;i<ticks.Length;i++){
				if(Mathf.Abs(rotationZ-(-20+(10*i)))<30){
					ticks[i].enabled = true;
				}else{
					ticks[i].enabled = false;
				}
			}
		}else{
			// The other mode turns the opposite way: 2 times maxval gives -50 degrees, and its
			// ticks start at -80.
			rotationZ = -val/2.0f/maxval*50;
		
			m_transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotationZ));
			
			for(int i = 0;i<ticks.Length;i++){
				if(Mathf.Abs(rotationZ-(-80+(10*i)))<30){
					ticks[i].enabled = true;
				}else{
					ticks[i].enabled = false;
				}
			}
		}
		
	}
}
