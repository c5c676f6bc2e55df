using UnityEngine;
using UnityEngine.UI;

public class bullets_s556 : MonoBehaviour {
	public static int Bullets = 30; // Amount of bullets left
	public static int max_bullets = 30; // Maximum amount of bullets

	private bullets_s556 bullets;		// String of the amount of bullets -> txt
	
	// increase bullets 
	public static void inc_bulets(){
		
		Bullets = Bullets + 1 ;
	}

	// Use this for initialization
	void Start () {
		GameObject newTxtObj = GameObject.Find("txt_bullets_num");
		
		if (newTxtObj == null)
		{
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		
		bullets = newTxtObj.GetComponent<bullets_s556>();
		
		// Starts empty despite the field default, so a reload is needed before firing.
		Bullets = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() + "/" +max_bullets.ToString();
		
		// An empty magazine clears the reload flag every frame until rounds are added.
		if (Bullets == 0) {
			reload_script_556.OnceReloaded = false;
		}

	}

	public void dec_bulets(){

		if (!main_init._unlimitAmmo) {
			Bullets = Bullets - 1;
		
		
		// Keeps the count from going below zero, so the display never shows a negative.
		if (Bullets < 0)
			Bullets = 0;
		}

	}
	
	public void set_bulets(int i){

		Bullets = i;

		// Only a full load of exactly 30 clears the flag, even if max_bullets is changed.
		if (Bullets == 30) {
			reload_script_556.OnceReloaded = false; 
		}


	}
	    

}
