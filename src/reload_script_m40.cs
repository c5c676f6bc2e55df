using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	/* This class handles the behaviour of the reload button, also shakes the gun
	 * and plays appropriate animations that are executed as the player rotates the camera */
public class reload_script_m40 : MonoBehaviour {
	
		/* Variables that becomes true so that other classes can access them */
	static public bool reloaded = false;		
	/// <summary>
	/// True once the handle has been racked, meaning a round is chambered. The clip and trigger
	/// scripts read it.
	/// </summary>
	static public bool OnceReloaded;
	
		/* Initialization of the script sets all bools, gets the animation components and deactivates
		 * the "dummy" bullet that falls on the ground */
	void Start () {
		
		// Statics survive a scene reload, so both are cleared here.
		reloaded = false;
		OnceReloaded = false;
		
		GameObject go = GameObject.Find("rel_button");
		anim = go.GetComponent<Animation>();
		
		GameObject lj = GameObject.Find("rel_button");
		aud = lj.GetComponent<AudioSource>();
		
		GameObject go1 = GameObject.Find("rel_panel");
		anim2 = go1.GetComponent<Animation>();
		
		MetakEff = GameObject.Find("Meci");
		
		DummyBullet = GameObject.Find("Metak11");
		// The dummy bullet stays hidden until a rack ejects a chambered round.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}
	
		/* Plays the metak particle effect */
	void MetakAnim()				
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }
	
		/* More animation playing methods */
	void rel_part_back()			
	{
		anim["rel_part_back"].normalizedTime = 0.0f;
		anim["rel_part_back"].speed = 1.0f;
		anim.CrossFade("rel_part_back");
	}
	void rel_part_fwd()				
	{
		// Reverse of rel_part_back: starts at the end and runs at -1 back to the start.
		anim["rel_part_back"].normalizedTime = 1.0f;
		anim["rel_part_back"].speed = -1.0f;
		anim.CrossFade("rel_part_back");
	}
	
	void rel_panel_back()			
	{
		anim2["rel_panel"].normalizedTime = 0.0f;
		anim2["rel_panel"].speed = 1.0f;
		anim2.CrossFade("rel_panel");
	}
	void rel_panel_fwd()			
	{
		// Reverse of rel_panel_back, played from its end at speed -1.
		anim2["rel_panel"].normalizedTime = 1.0f;
		anim2["rel_panel"].speed = -1.0f;
		anim2.CrossFade("rel_panel");
	}

    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Locked;
	public AudioClip Bull_Fall;

	private Animation anim;
    private Animation anim2;
    private AudioSource aud;

    private GameObject MetakEff;
	
    private GameObject DummyBullet;


	void OnMouseDown(){

		// Shakes the camera a bit
		shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 1.7f;
		
		/* This runs the code so that in this more specific gun state where a bullet is in the chamber,
		 * the reoad button will still play the reload animation and play the bullet falling sound */
		if ((reloaded == false) && (OnceReloaded == true) ){
			reloaded = true;
			rel_part_back();
			rel_panel_back();
			aud.PlayOneShot(Gun_Reload_Back);
			DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			
			// Started by name, so renaming WaitCaure breaks this call without a compile error.
			StartCoroutine("WaitCaure");
			StartCoroutine(Bullets_Fall());
			
			GameObject go4 = GameObject.Find("gui_bullets");
			bullets_m40 bull = (bullets_m40) go4.GetComponent (typeof(bullets_m40));
			// The ejected round is removed from the displayed count.
			bull.dec_bulets();
		
		}
		
		/* This runs the same code, not including the part with the bullet particles being destroyed
		 * which is the main difference between the gun being reloaded from empty and being reloaded
		 * while a bullet is chambered */
		if ((reloaded == false)&&(OnceReloaded == false)){
		    rel_part_back();
		    rel_panel_back();
			aud.PlayOneShot(Gun_Reload_Back);	
			
			reloaded = true;
			OnceReloaded = true;
		}
	}
	
	/* Basically the same as the OnMouseDown() function, except for running the opposite animations
	 * and reseting the background shake bools after the reload button is released */
	void OnMouseUp() {
		// Hidden on every release, in case it was shown during the press.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		shakeRotate.rotateFloat = 0.12f;
        shakeRotate.rotate = 0f;
		
		
		// Sets OnceReloaded for the triggers; the block below is for a release without a rack.
		if(reloaded == true){
			rel_part_fwd();
			rel_panel_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
			reloaded = false;
			OnceReloaded = true;
		}
		
		// Runs on a release without a rack in this press once the gun has been racked.
		else if (OnceReloaded == true){
			rel_part_fwd();
			rel_panel_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
		}
	}
    
	/* Waits for a bit until the reload part is back, then the particle effect runs */
	IEnumerator WaitCaure()
    {
        // 0.147s lets the handle reach the back before the particle replaces the dummy sprite.
        yield return new WaitForSeconds(0.147f);
        MetakAnim();
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
    }
	
	IEnumerator Bullets_Fall()
    {
        // 0.8s delays the falling sound until the ejected round would land.
        yield return new WaitForSeconds(0.8f);
        aud.PlayOneShot(Bull_Fall);
    }
	
}
