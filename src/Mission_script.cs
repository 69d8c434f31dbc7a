/*
 * Shows the mission panel with the game paused until the player clicks it. If no_mission is set,
 * Start instead hides the panel and shows the controls and wheel at once. Otherwise a click,
 * raycast from "missionCamera", that hits the object named "mission" resumes time and swaps the
 * panel for the controls.
 */
using UnityEngine; 

public class Mission_script : MonoBehaviour { 
	public Save_score saves; 
	public GameObject UI;
	public GameObject controls;
	public GameObject wheel;
	public bool examine_mission;
	public bool no_mission;
	// Use this for initialization 
	void Start () { 
		if (!no_mission) {
			// timeScale 0 freezes physics and any deltaTime-based movement, but Update still runs,
			// so the click can still be read.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
			UI.SetActive(false);
			controls.SetActive(true);
			wheel.SetActive(true);
		}
	} 
	
	// Update is called once per frame 
	void Update () { 
		Camera myCamera = GameObject.Find("missionCamera").camera;
		
		RaycastHit hit;
		Ray ray = myCamera.ScreenPointToRay (Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0)) {
			
			if (Physics.Raycast (ray, out hit)) { 
				if (hit.transform.name == "mission") {
					UI.SetActive(false);
					if(examine_mission) {
						Time.timeScale = 1;
						controls.SetActive(true);
						wheel.SetActive(true);
					} else {
						Time.timeScale = 1;
						controls.SetActive(true);
						wheel.SetActive(true);
					}
				}
			}
		}
	} 
}
