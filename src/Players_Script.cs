using UnityEngine;

/// <summary>
/// Walks forever in a loop w1, w2, w3, w4 and back to w1.
/// </summary>
public class Players_Script : MonoBehaviour {
	public Transform w1;
	public Transform w2;
	public Transform w3;
	public Transform w4;
	Transform target;

	// Number that indicates target choice
	int t = 1;

	// The movement speed
	public float speed = 5f;

	void Start () {
	
	}
	
	void Update () {
		//The player rotates so he always looks at the target
		if ( t == 1) {
			target = w1;		}
		if ( t == 2) {
			target = w2;		}
		if ( t == 3) {
			target = w3;		}
		if ( t == 4) {
			target = w4;		}
		transform.LookAt(target);

		//Player movement
		float distThisFrame = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, distThisFrame);
		float dstnc = Vector3.Distance(transform.position, target.transform.position); 
		// Switches target within 1 unit; with MoveTowards the walker reaches the point exactly and
		// does not overshoot.
		if (dstnc < 1) {
			change_t(t);
		} 
	}
	//Function for changing target
	void change_t(int num) {
		if (num == 1) {
			t = 2;
		}
		if (num == 2) {
			t = 3;
		}
		if (num == 3) {
			t = 4;
		}
		if (num == 4) {
			t = 1;
		}
	}
}
