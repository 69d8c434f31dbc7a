/*
 * Holds game-wide state that survives scene loads and that other scripts read and write directly.
 * Only lvl_num and highscore are stored in PlayerPrefs. Start either writes first-run defaults or
 * loads the saved values, and save_progress updates and stores both.
 */
using UnityEngine; 

public class Save_score : MonoBehaviour { 

	public int current_score;
	public int lvl1_score; 
	public int lvl2_score; 
	public int lvl3_score; 
	public int lvl4_score; 
	public int lvl5_score; 
	public int lvl6_score; 
	public int lvl7_score; 
	public int lvl8_score; 
	public int lvl9_score; 
	public int lvl10_score;
	public int lvl11_score; 
	public int lvl12_score; 
	public int lvl13_score; 
	public int lvl14_score; 
	public int lvl15_score; 
	public int lvl16_score; 
	public int lvl17_score; 
	public int lvl18_score; 
	public int lvl19_score; 
	public int lvl20_score;

	/// <summary>
	/// Highest unlocked level; Level_selection unlocks btnN when this is N or more.
	/// </summary>
	public int lvl_num = 1;

	public float stars;
	public int carsparked;
	public bool drifting;
	public int Letter;
	public int selected_car = 1;
	public int current_lvl = 1;
	public string game_mode = "high";
	public bool jump_next;
	public bool hit_now;
	public bool explode;
	public int highscore;
	public int lang_setup = 1;
	public bool level_comp;
	public bool level_failed;  // change when failing;
	public bool mute;
	public bool skip_menu;
	public bool people_on;
	public int gem1;
	public int gem2;
	public int gem3;
	public int gem4;
	public int current_letter;
	public float game_time = 60;


	void Awake(){
		// Keeps this object alive across Application.LoadLevel, so values set in one scene reach
		// the next.
		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization 
	void Start () { 

		// GetInt returns 0 for a missing key, and saved values are always 1 or more, so 0 marks a
		// first run.
		if (PlayerPrefs.GetInt("lvl_num") == 0) {
			Debug.Log("Creating Save");
			// Writes the prefs only; the fields keep their declared defaults, lvl_num 1 and
			// highscore 0, which match.
			assign_vars();
		} else {
			load_game();
			Debug.Log("Save Exist");
		}
	} 

	// Update is called once per frame 
	void Update () {
	} 

	public void save_progress() {
		level_comp = true;
		// Unlocks only when the highest level is finished. For example, with lvl_num 3, finishing
		// level 3 gives 4, while finishing level 2 leaves it at 3.
		if (current_lvl == lvl_num) {
			lvl_num += 1;
		}

		// highscore keeps the largest carsparked seen.
		if (highscore < carsparked) {
			highscore = carsparked;
		}
		PlayerPrefs.SetInt("highscore", highscore);
		PlayerPrefs.SetInt("lvl_num", lvl_num);
	}

	public void load_game() {
		lvl_num = PlayerPrefs.GetInt("lvl_num");
		highscore = PlayerPrefs.GetInt ("highscore");
	}

	public void assign_vars() {
		PlayerPrefs.SetInt("lvl_num", 1);
		PlayerPrefs.SetInt ("highscore", 0);
	}

	public void more_games_fun(){
		// If the first OpenURL call throws, it falls back to the web store page.
		try {
			Application.OpenURL("market://search?q=pub:JalbeRex");
		} 
		catch {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
		}
	}

	/// <summary>
	/// Toggles the flag and the mute of this object's AudioSource together, so the two stay in
	/// step.
	/// </summary>
	public void sound_fun(){ 
		if(!mute) { 
			mute = true; 
			audio.mute = true;
		} else { 
			mute = false; 
			audio.mute = false;
		} 
	} 
}
