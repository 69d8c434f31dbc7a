/*
 * An on-screen steering wheel driven by touch. Start places a square at the bottom right or bottom
 * left, depending on hand_side. While the wheel is held, Update turns wheelAngle by the change in
 * the finger's angle around the centre, clamped to ±maximumAngle. After release, the wheel springs
 * back to zero at wheelFreeSpeed degrees per second. Other code reads the angle through GetAngle,
 * the static SendVariable (angle/100) or num_to_send (angle/maximumAngle). OnGUI draws the texture
 * rotated by that angle.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
	// Public member
	public float maximumAngle;
	public float wheelSize;
	public Texture2D wheelTexture;

	// Private member
	private float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	public static float SendVariable;
	private Vector2 touchPosition;

	public float vSliderValue;
	public bool hand_side;
	public float num_to_send;

	private Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200;
	private float originalWidth = 1024;
	private float originalHeight = 768;
	/// <summary>
	/// -1 means no finger is tracked; it is set from fingerId when a grab starts.
	/// </summary>
	private int touchId = -1;

	void Start ()
	{
		wheelBeingHeld = false;
		// Overrides the inspector value using integer division, so a screen width of 1023 gives
		// 255.
		wheelSize = Screen.width / 4;
		if (hand_side) {
			
			wheelPosition = new Rect (Screen.width - wheelSize - 45, Screen.height - wheelSize - 50, wheelSize, wheelSize);
		} else {
			wheelPosition = new Rect (20, Screen.height - wheelSize - 50, wheelSize, wheelSize);
		}
		// The rect is in GUI coordinates (y down), but touches use y up, so y is flipped. For
		// example, on a 1024x768 screen on the left side: the rect is (20, 462, 256, 256) and the
		// centre is (148, 178).
		wheelCenter = new Vector2 (wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		wheelAngle = 0;
	}
	
	public float GetAngle ()
	{
		return wheelAngle;
	}

	void Update ()
	{
		SendVariable = wheelAngle/100;
		num_to_send = wheelAngle/maximumAngle;

		if (wheelBeingHeld) {
			foreach (Touch touch in Input.touches) {
				if (touch.fingerId == touchId) {
					
					touchPosition = touch.position;
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						wheelBeingHeld = false;
					}
				}
			}
			
			// Vector2.Angle is unsigned (0 to 180), so which side the finger is on is decided
			// below.
			float curAngle = Vector2.Angle (Vector2.up, touchPosition - wheelCenter);

			// Touches within 20 pixels of the centre give unstable angles, so they do not turn the
			// wheel.
			if(Vector2.Distance(touchPosition,wheelCenter) > 20) {
				// On the right half, a growing angle means clockwise. On the left half the same
				// unsigned growth means anticlockwise, so the sign flips. For example, dragging
				// from the top to the far right adds 90, while dragging to the far left subtracts
				// 90.
				if (touchPosition.x > wheelCenter.x) {
					wheelAngle += curAngle - wheelTempAngle;
				}
				else {
					wheelAngle -= curAngle - wheelTempAngle;
				}
			} 

			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			}
			else if (wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			} 


			// Stored every frame, even inside the dead zone, so the next delta starts from the
			// current finger angle.
			wheelTempAngle = curAngle;
		}
		
		else {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					
					// Flips the touch y coordinate to GUI space before testing the rect.
					if (wheelPosition.Contains (new Vector2 (touch.position.x, Screen.height - touch.position.y))) {
						
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle (Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			
			if (!Mathf.Approximately (0, wheelAngle)) {
				
				// For example, with wheelFreeSpeed 200 and a 0.02 s frame, the wheel returns by 4
				// degrees.
				float deltaAngle = wheelFreeSpeed * Time.deltaTime;
				
				// Snaps to zero instead of overshooting past it.
				if (Mathf.Abs (deltaAngle) > Mathf.Abs (wheelAngle)) {
					
					wheelAngle = 0;
				}
				else if (wheelAngle > 0) {
					wheelAngle -= deltaAngle;
				}
				else {
					wheelAngle += deltaAngle;
				}
			}
		}
	}

	
	void OnGUI ()
	{
		// pivot point for rotation
		Matrix4x4 oldGUIMatrix = GUI.matrix;
		// Rotates the GUI matrix about the rect centre; the matrix is restored afterwards so other
		// GUI drawing is not rotated.
		GUIUtility.RotateAroundPivot (wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture (wheelPosition, wheelTexture);
		GUI.matrix = oldGUIMatrix;
	}
}
