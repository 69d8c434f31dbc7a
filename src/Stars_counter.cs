using UnityEngine;

public class Stars_counter : MonoBehaviour {
	public Save_score saves; 
	
	public UILabel yourText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the stars value every frame so the label follows changes made elsewhere.
		yourText = GetComponent<UILabel> ();
		yourText.text = "" + saves.stars;
	}
}
