/*
 * Sets this label's text once at Start from one of four inspector strings, chosen by
 * saves.lang_setup (1 to 4). Any other value leaves the label unchanged.
 */
using UnityEngine;
public class change_lang : MonoBehaviour {
	
	public Save_score saves;
	
	public string en = "";
	public string es = "";
	public string ge = "";
	public string du = "";
	public UILabel yourText;
	// Use this for initialization
	void Start () {		
		yourText = GetComponent<UILabel> ();
		if (saves.lang_setup == 1) {
			yourText.text = en;
		}
		
		if (saves.lang_setup == 2) {
			yourText.text = es;
		}
		
		if (saves.lang_setup == 3) {
			yourText.text = ge;
		}
		if (saves.lang_setup == 4) {
			yourText.text = du;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
