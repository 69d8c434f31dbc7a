using UnityEngine;
 
/// <summary>
/// Flies along child waypoints named "w1", "w2" and so on, advancing when it passes close and then
/// moves away.
/// </summary>
public class Planeplayer : MonoBehaviour 
{
	public GameObject waypoints;
	public Save_score saves;

	public int current_point = 1;
	public int num_child;
	public float Speed = 5f;
	public GameObject target;
	public bool flight_comp;
	public bool passed;

	void Start(){
		// Shared state on the persistent Save_score must be reset first, since it keeps the
		// previous run's values.
		reset_this();
		find_points();
		find_target();
		override_ui();
	}

	void find_points(){
		num_child = waypoints.transform.childCount;
	}

	void find_target(){
		// Points are counted from 1, so with 4 waypoints the flight is complete when current_point
		// reaches 5.
		if (current_point == num_child+1){
			flight_comp = true;
			saves.level_comp = true;
		} else {
			target = GameObject.Find("w"+ current_point);
		}
	}

	void next_point() {
		// The next point comes from saves.current_letter, so a jump requested elsewhere through
		// jump_next and this path stay in step.
		current_point = saves.current_letter + 1;
		saves.current_letter = current_point;
		find_target();
	}

	void override_ui() {
		GameObject UI_target;
		GameObject UI_target2;
		UI_target = GameObject.Find("Wheely"); 
		UI_target2 = GameObject.Find("controls"); 
		UI_target.SetActive(false);
		UI_target2.SetActive(false);
	}

	void Update () 
	{
		if (saves.jump_next) {
			saves.jump_next = false;
			next_point();
		} else if(!flight_comp) {
			Vector3 direction = (target.transform.position-transform.position); //find the direction from your postion to the current position of the target
			Quaternion look = Quaternion.LookRotation(direction); //create a variable to store that rotation
			// Dividing by 10 makes turning ten times slower than the Speed used for forward
			// movement.
			transform.rotation = Quaternion.Lerp(transform.rotation, look, (Time.deltaTime * Speed)/ 10.0f); //Apply that rotation using some interpolation (lerp) for smoothness
			transform.position += transform.forward * Speed * Time.deltaTime; // at the end move the character foward relative to its own rotation
			float dist = Vector3.Distance(transform.position, target.transform.position);
			// A point counts only after coming within 1 unit and then moving more than 10 away, so
			// one pass triggers only one advance.
			if (dist < 1.0f && !passed) {
				passed = true;
			} 

			if(dist > 10.0f && passed) {
				passed = false;
				if(saves.hit_now) {
					saves.level_failed = true;
				}
				next_point();
			}

		}



	}

	void reset_this(){
		saves.hit_now = false;
		saves.explode = false;
		saves.Letter = 0;
		current_point = 1;
		flight_comp = false;
		passed = false;
		saves.current_letter = 1;
		saves.jump_next = false;
	}
}
