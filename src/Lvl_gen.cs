using UnityEngine; 

/// <summary>
/// Fills the children named "s&lt;number&gt;" with one free parking spot, one player car and random
/// parked cars in the other slots.
/// </summary>
public class Lvl_gen : MonoBehaviour { 

	public int cars_to_fill = 30;
	public Save_score saves; 

	public GameObject s_car1;
	public GameObject s_car2;
	public GameObject s_car3;
	public GameObject s_car4;
	public GameObject s_car5;

	public GameObject p_car;
	public GameObject parking_spot;

	public GameObject Cam;

	int rand1;
	int rand2;
	// Use this for initialization 
	void Start () { 
		generate_level();
	}

	void generate_level(){
		// Random.Range with int bounds excludes the upper bound, so the spot is s2 to s14 and the
		// player car s16 to s28; the two ranges never overlap, so they never share a slot.
		rand1 = Random.Range(2,15);
		rand2 = Random.Range(16,29);
		// chance is 1 or 2, and both branches currently do the same thing.
		int chance = Random.Range(1,3);
		Cam.SetActive(true);
		foreach (Transform child in this.transform) {
			
			if(chance == 1) {
				if (child.name == "s" + rand1) {
					Instantiate (parking_spot,child.transform.position,child.transform.rotation);
				}
				
				if(child.name == "s" + rand2) {
					Instantiate (p_car,child.transform.position,child.transform.rotation);
				}
			} else {
				if (child.name == "s" + rand1) {
					Instantiate (parking_spot,child.transform.position,child.transform.rotation);
				}
				
				if(child.name == "s" + rand2) {
					Instantiate (p_car,child.transform.position,child.transform.rotation);
				}
			}
		}

		add_cars();
	}

	/// <summary>
	/// Must run after rand1 and rand2 are set so the spot and player car slots are skipped.
	/// </summary>
	void add_cars(){

		foreach (Transform child1 in this.transform) {
			// Draws 1 to 5, so every other child slot always gets one of the five parked cars.
			int chance1 = Random.Range(1,6);
			if (child1.name == "s" + rand1 || child1.name == "s" + rand2) {
				Debug.Log("Filled");
			} else {
				if(chance1 == 1) {
						Instantiate (s_car1,child1.transform.position,child1.transform.rotation);
						// cars_to_fill only counts down here; nothing in this class reads it.
						cars_to_fill--;
				}

				if(chance1 == 2) {
						Instantiate (s_car2,child1.transform.position,child1.transform.rotation);
						cars_to_fill--;
				}

				if(chance1 == 3) {
						Instantiate (s_car3,child1.transform.position,child1.transform.rotation);
						cars_to_fill--;
				}

				if(chance1 == 4) {
						Instantiate (s_car4,child1.transform.position,child1.transform.rotation);
						cars_to_fill--;
				}

				if(chance1 == 5) {
						Instantiate (s_car5,child1.transform.position,child1.transform.rotation);
						cars_to_fill--;
				}

			}
		}
	}
	

	// Update is called once per frame 
	void Update () { 

	} 
}
