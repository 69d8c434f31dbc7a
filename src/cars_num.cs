using UnityEngine;

public class cars_num : MonoBehaviour {
	
	public Save_score saves; 
	public UILabel yourText;
	public bool highscore_label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The same script shows either the saved highscore or the cars parked in this run.
		if (highscore_label) {
			yourText = GetComponent<UILabel> ();
			yourText.text = "" + saves.highscore;
		} else {
			yourText = GetComponent<UILabel> ();
			yourText.text = "" + saves.carsparked;
		}
	}
}
