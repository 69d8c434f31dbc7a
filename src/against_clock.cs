/*
 * Counts timer down while the level is neither complete nor failed, showing it to one decimal in
 * the "drift_counter" label. At zero it clamps the timer and sets level_failed, which stops the
 * countdown.
 */
using UnityEngine;

public class against_clock : MonoBehaviour {
	public float timer;
	public Save_score saves;
	public UILabel yourText;
	GameObject UI_target;

	void Start () {
	
	}

	void Update () {
		if(!saves.level_comp && !saves.level_failed){
			UI_target = GameObject.Find("drift_counter"); 
			yourText = UI_target.GetComponent<UILabel> (); 
			yourText.text = timer.ToString("F1");
			timer -= Time.deltaTime;
			if (timer <= 0){ 
				timer = 0;
				saves.level_failed = true;
			}
		}
	}
}
