/*
 * Fills a parking lot built from this object's children, which are slots named "s<n>".
 * generate_level picks one random slot for the parking spot and another for the player's car, then
 * calls add_cars. add_cars skips those two slots and puts one of five parked-car prefabs, chosen
 * at random, on every other child. Start runs the whole thing once.
 */
using UnityEngine; 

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

	int spot_slot;
	int car_slot;
	// Use this for initialization 
	void Start () { 
		generate_level();
	}

	void generate_level(){
		// Integer Random.Range excludes its maximum, so spot_slot is 2 to 14.
		spot_slot = Random.Range(2,15);
		// car_slot is 16 to 28, so it can never be the same slot as spot_slot.
		car_slot = Random.Range(16,29);
		int chance = Random.Range(1,3);
		Cam.SetActive(true);
		// A prefab appears only if some child has the exact name "s<slot>"; otherwise nothing is
		// spawned for that slot.
		foreach (Transform child in this.transform) {
			
			if(chance == 1) {
				if (child.name == "s" + spot_slot) {
					Instantiate (parking_spot,child.position,child.rotation);
				}
				
				if(child.name == "s" + car_slot) {
					Instantiate (p_car,child.position,child.rotation);
				}
			} else {
				if (child.name == "s" + spot_slot) {
					Instantiate (parking_spot,child.position,child.rotation);
				}
				
				if(child.name == "s" + car_slot) {
					Instantiate (p_car,child.position,child.rotation);
				}
			}
		}

		add_cars();
	}

	/// <summary>
	/// Must run after spot_slot and car_slot are set so the spot and player car slots are skipped.
	/// </summary>
	void add_cars(){

		foreach (Transform child in this.transform) {
			// chance is 1 to 5, so every slot that is not reserved gets exactly one car.
			int chance = Random.Range(1,6);
			// Reserved slots are skipped, so no parked car overlaps the spot or the player's car.
			if (child.name == "s" + spot_slot || child.name == "s" + car_slot) {
				Debug.Log("Filled");
			} else {
				if(chance == 1) {
						Instantiate (s_car1,child.position,child.rotation);
						cars_to_fill--;
				}

				if(chance == 2) {
						Instantiate (s_car2,child.position,child.rotation);
						cars_to_fill--;
				}

				if(chance == 3) {
						Instantiate (s_car3,child.position,child.rotation);
						cars_to_fill--;
				}

				if(chance == 4) {
						Instantiate (s_car4,child.position,child.rotation);
						cars_to_fill--;
				}

				if(chance == 5) {
						Instantiate (s_car5,child.position,child.rotation);
						cars_to_fill--;
				}

			}
		}
	}
	

	// Update is called once per frame 
	void Update () { 

	} 
}
