/*
 * Drives the level-select screen. On Start it hides the loading sprite and shows a lock on each
 * level button from 2 to 20, then removes the locks for levels up to saves.lvl_num. On each
 * left-click it casts a ray from the UI camera and acts on the name of the object hit: navigation,
 * sound, more games, an ad, or a level button. A level button responds only if it is unlocked.
 * Picking a level writes current_lvl into the shared Save_score and loads the "levels" scene.
 */
using UnityEngine; 

public class Level_selection : MonoBehaviour { 
	/// <summary>
	/// Shared progress object: this script reads lvl_num and writes current_lvl. It must be
	/// assigned before Start, because detect_level reads it straight away.
	/// </summary>
	public Save_score saves; 
	
	/// <summary>
	/// Scratch reference, reassigned on every lookup in detect_level and level_selected.
	/// </summary>
	GameObject UI_target;
	/// <summary>
	/// Overwritten on every sprite lookup, so after any method runs it points at whichever sprite
	/// was touched last.
	/// </summary>
	public UISprite yourSprite;

	// Use this for initialization 
	void Start () { 
		// Runs once, so the locks match lvl_num at scene load; a later change to lvl_num only
		// shows after the scene is loaded again.
		detect_level();
	} 

	// Update is called once per frame 
	void Update () { 
		// The camera is found by name every frame, so an object named "UICamera" must exist in the
		// scene or this line throws.
		Camera myCamera = GameObject.Find("UICamera").camera; 
			
		RaycastHit hit; 
		Ray ray = myCamera.ScreenPointToRay (Input.mousePosition); 
			
		// True only on the frame the button goes down, so holding the button does not select
		// again.
		if (Input.GetMouseButtonDown(0)) { 
				
			// Only the nearest collider under the pointer counts, so each button needs a collider
			// and must not be covered by another collider.
			if (Physics.Raycast (ray, out hit)) {  
				// The checks are separate ifs, not else-ifs, but each compares against a distinct
				// name, so one click triggers at most one action.
				if (hit.transform.name == "sound_btn") { 
					saves.sound_fun();
				} 
					
				if (hit.transform.name == "menu_btn") { 
					Application.LoadLevel("menu"); 
				} 
					
				if (hit.transform.name == "select_btn") { 
					Application.LoadLevel("car_selection"); 
				} 

				if (hit.transform.name == "more_btn") { 
					saves.more_games_fun();
				} 

				// Asks the ad singleton to play an interstitial; the scene is not changed.
				if (hit.transform.name == "skip_btn") { 
					VungleAd.Instance().PlayInterstitialAd(); 
				} 
				
				// Level 1 has no unlock check and can always be played.
				if (hit.transform.name == "btn1") {
					level_selected(1);
				}

				// Each btnN needs lvl_num >= N. For example, with lvl_num = 3, btn2 and btn3 load
				// while a click on btn4 is ignored with no feedback.
				if (hit.transform.name == "btn2" && saves.lvl_num >= 2) {
					level_selected(2);
				}

				if (hit.transform.name == "btn3" && saves.lvl_num >= 3) {
					level_selected(3);
				}

				if (hit.transform.name == "btn4" && saves.lvl_num >= 4) {
					level_selected(4);
				}

				if (hit.transform.name == "btn5" && saves.lvl_num >= 5) {
					level_selected(5);
				}

				if (hit.transform.name == "btn6" && saves.lvl_num >= 6) {
					level_selected(6);
				}

				if (hit.transform.name == "btn7" && saves.lvl_num >= 7) {
					level_selected(7);
				}

				if (hit.transform.name == "btn8" && saves.lvl_num >= 8) {
					level_selected(8);
				}

				if (hit.transform.name == "btn9" && saves.lvl_num >= 9) {
					level_selected(9);
				}

				if (hit.transform.name == "btn10" && saves.lvl_num >= 10) {
					level_selected(10);
				}

				if (hit.transform.name == "btn11" && saves.lvl_num >= 11) {
					level_selected(11);
				}

				if (hit.transform.name == "btn12" && saves.lvl_num >= 12) {
					level_selected(12);
				}

				if (hit.transform.name == "btn13" && saves.lvl_num >= 13) {
					level_selected(13);
				}

				if (hit.transform.name == "btn14" && saves.lvl_num >= 14) {
					level_selected(14);
				}

				if (hit.transform.name == "btn15" && saves.lvl_num >= 15) {
					level_selected(15);
				}

				if (hit.transform.name == "btn16" && saves.lvl_num >= 16) {
					level_selected(16);
				}

				if (hit.transform.name == "btn17" && saves.lvl_num >= 17) {
					level_selected(17);
				}

				if (hit.transform.name == "btn18" && saves.lvl_num >= 18) {
					level_selected(18);
				}

				if (hit.transform.name == "btn19" && saves.lvl_num >= 19) {
					level_selected(19);
				}

				if (hit.transform.name == "btn20" && saves.lvl_num >= 20) {
					level_selected(20);
				}

			}
		}
	} 
	/// <summary>
	/// Works in two passes. First it sets every lock2..lock20 to "lock", then it sets each lockN
	/// with N &lt;= lvl_num to "NONE". The later assignment wins, so the passes must stay in this
	/// order. For example, with lvl_num = 5, locks 2 to 5 are cleared and 6 to 20 stay locked. No
	/// lock1 is touched, which matches btn1 never being gated.
	/// </summary>
	void detect_level() {
		UI_target = GameObject.Find("loading_s"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		// loading_s shows "loading" only after a level is picked (see level_selected), so it
		// starts hidden here.
		yourSprite.spriteName = "NONE";

		// Every named lock object must exist, or GetComponent is called on null and throws.
		UI_target = GameObject.Find("lock2"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock3"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock4"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock5"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock6"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock7"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock8"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock9"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock10"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock11"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock12"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock13"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock14"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock15"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock16"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock17"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock18"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock19"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		UI_target = GameObject.Find("lock20"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "lock";

		// Uses the same N <= lvl_num rule as the button checks in Update, so a lock that is shown
		// matches a button that is ignored.
		if(saves.lvl_num >= 2) {
			UI_target = GameObject.Find("lock2"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 3) {
			UI_target = GameObject.Find("lock3"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 4) {
			UI_target = GameObject.Find("lock4"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 5) {
			UI_target = GameObject.Find("lock5"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 6) {
			UI_target = GameObject.Find("lock6"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 7) {
			UI_target = GameObject.Find("lock7"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 8) {
			UI_target = GameObject.Find("lock8"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 9) {
			UI_target = GameObject.Find("lock9"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 10) {
			UI_target = GameObject.Find("lock10"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 11) {
			UI_target = GameObject.Find("lock11"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 12) {
			UI_target = GameObject.Find("lock12"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 13) {
			UI_target = GameObject.Find("lock13"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 14) {
			UI_target = GameObject.Find("lock14"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 15) {
			UI_target = GameObject.Find("lock15"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 16) {
			UI_target = GameObject.Find("lock16"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 17) {
			UI_target = GameObject.Find("lock17"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 18) {
			UI_target = GameObject.Find("lock18"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		if(saves.lvl_num >= 19) {
			UI_target = GameObject.Find("lock19"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}

		// Any lvl_num of 20 or more unlocks every button.
		if(saves.lvl_num >= 20) {
			UI_target = GameObject.Find("lock20"); 
			yourSprite = UI_target.GetComponent<UISprite> (); 
			yourSprite.spriteName = "NONE";
		}
	}
	/// <summary>
	/// Called only from Update with 1 to 20, after the unlock check has passed. Save_score calls
	/// DontDestroyOnLoad in Awake, so current_lvl is still available after "levels" loads.
	/// </summary>
	void level_selected (int num) {
		UI_target = GameObject.Find("loading_s"); 
		yourSprite = UI_target.GetComponent<UISprite> (); 
		yourSprite.spriteName = "loading";

		// Save_score.save_progress compares current_lvl with lvl_num to decide whether finishing
		// this level unlocks the next one.
		saves.current_lvl = num;
		Application.LoadLevel("levels"); 
	}
}
