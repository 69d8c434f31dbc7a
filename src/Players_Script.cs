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
	int target_num = 1;

	// The movement speed
	public float speed = 5f;

	void Start () {
	
	}
	
	void Update () {
		//The player rotates so he always looks at the target
		if ( target_num == 1) {
			target = w1;		}
		if ( target_num == 2) {
			target = w2;		}
		if ( target_num == 3) {
			target = w3;		}
		if ( target_num == 4) {
			target = w4;		}
		transform.LookAt(target);

		//Player movement
		float distThisFrame = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, distThisFrame);
		float distance = Vector3.Distance(transform.position, target.position); 
		// Switches target within 1 unit; with MoveTowards the walker reaches the point exactly and
		// does not overshoot.
		if (distance < 1) {
			change_target(target_num);
		} 
	}
	//Function for changing target
	void change_target(int num) {
		if (num == 1) {
			target_num = 2;
		}
		if (num == 2) {
			target_num = 3;
		}
		if (num == 3) {
			target_num = 4;
		}
		if (num == 4) {
			target_num = 1;
		}
	}
}
