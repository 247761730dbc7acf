/*
 * Spins a wheel of eight 45-degree sectors under constant deceleration so that it stops on a
 * chosen sector. StartSpin fixes the start angle and the deceleration. Update then follows the
 * motion until the speed reaches zero, notifies parents by message, and turns blur off when isBlur
 * is set.
 */
using UnityEngine;

public class WheelPanel : MonoBehaviour {
	public Transform wheel;
	public float v0 = 360f;

	private float a;
	private bool spinFlag;
	private float passTime = 0f;
	private float localEulerAnglesZ;

	private float eachTriangleAngle = 360/8f;
	private float targetAngle = 0;
	private float angle = 0;
	private float startSpinAngle = 0;
	public bool isBlur = true;

	private bool isClockwise = true;  //转盘是否顺时针方向旋转

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		try {
			if(spinFlag){
				if(v0+a*passTime > 0) {//d = v0*passTime+0.5a*passTime*passTime
					angle = v0*passTime+a*passTime*passTime*0.5f ;
					Vector3 currentAngle = wheel.localEulerAngles;
					currentAngle.z = localEulerAnglesZ + (isClockwise ? -angle : angle);
					wheel.localEulerAngles = currentAngle;

					passTime += Time.deltaTime;
				} else {
					spinFlag = false;
					SendMessageUpwards("wheelSpinFinished",SendMessageOptions.DontRequireReceiver); 
					
					if(isBlur){
						Utils.setMotionBlur(false);
					}
				}
			}
		} catch (System.Exception ex) {
			Debug.Log(ex.Message);
		}
	}

	public void StartSpin(int targetTriangle) {
		localEulerAnglesZ = wheel.localEulerAngles.z;

		// The total is three turns, plus the target offset, plus the current angle. Turning
		// clockwise, the final z is start − total = −targetTriangle·45 modulo 360, whatever the
		// start. For example, v0 360 and target 2 from 0 give a total of 1170, a ≈ −55.4, and a
		// stop after 6.5 s.
		float totalAngle = 360*3 + targetTriangle* eachTriangleAngle + localEulerAnglesZ;
		a = -v0*v0/(2f*totalAngle);//v1 = 0   v1*v1-v0*v0=2*a*d  
		passTime = 0f;
		spinFlag = true;
		SendMessageUpwards("wheelSpinStarted",SendMessageOptions.DontRequireReceiver); 
		if(isBlur){
			Utils.setMotionBlur(true);
		}
	}

	void OnDestroy()
	{
		if(isBlur){
			Utils.setMotionBlur(false);
		}
	}

	public bool isSpin()
	{
		return spinFlag;
	}
}
