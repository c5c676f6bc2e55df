using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* Handles tompsons shooting mechanics and its effects */
public class trigger_script_tomp : MonoBehaviour {

	// Bools
	static private bool pressed;
	static public bool trig_clicked = false;
    /// <summary>
    /// Shots fired since the last ad. The clip script compares it with four magazines and resets
    /// it.
    /// </summary>
    static public int P;

	// Deals with the burst fire option
	private float nextFire;
    /// <summary>
    /// 0.12s between shots, about 8.3 per second while held.
    /// </summary>
    public float fireRate = 0.12f;
	private bool opalio_cekaj;
	private bool opalio_single_ne_pucaj_vise;
	
	// Sounds
	public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;

    void OnEnable()
    {	
		// OnEnable runs before Start and on every re-enable. These names must all exist in the
		// scene.
		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();
		
		GameObject go1 = GameObject.Find("rel_button");
		tomA = go1.GetComponent<Animation>();
		
        GameObject go = GameObject.Find("trigger");
        anim = go.GetComponent<Animation>();

        GameObject go3 = GameObject.Find("trigger");
        aud = go3.GetComponent<AudioSource>();
        CauraEff = GameObject.Find("Caure");
        DummyShell = GameObject.Find("Caura11");
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
    }
    private Animation anim;
    private AudioSource aud;
    private Animation tomA;
    private Animation ak4;
    private GameObject hg_go;
    private Animation bta;

    private GameObject CauraEff;
    private GameObject DummyShell;

    void Start(){
        trig_clicked = false;
		opalio_cekaj = false;
		// Statics outlive a scene reload, so they are reset here.
		P = 0;
	}
	
	// Plays the trigger back animation
	void trigger_back()
	{
		anim["trigger_back"].normalizedTime = 0.0f;
		anim["trigger_back"].speed = 2.0f;
		anim.CrossFade("trigger_back");
	}
	
	// Plays the trigger back animation reversed
	void trigger_fwd()
	{
		anim["trigger_back"].normalizedTime = 1.0f;
		anim["trigger_back"].speed = -2.0f;
		anim.CrossFade("trigger_back");
	}
    void OnMouseOver()
    {
        
		/* Handles burst fire mode */
        if(Input.GetButton ("Fire1") && (Time.time > nextFire))
        {
            // Set before anything else, so even blocked presses are limited to the fire rate.
            nextFire = Time.time + fireRate;
			
			/* Checks if the trigger is active and sets it accordingly, playing appropriate sounds and animations */
			if(pressed == false){
				pressed = true;
				anim["trigger_back"].normalizedTime = 0.0f;
				anim["trigger_back"].speed = 2.0f;
				anim.CrossFade("trigger_back");
				if (!reload_script_tomp.OnceReloaded || bulletStomp.Bullets == 0)
					aud.PlayOneShot(Locked);
			}
            // Unlike the lock-based gun, this one calls Pucaj on every tick with no fire-mode
            // check.
            Pucaj();
        }
    }

    void Pucaj()
    {
        
		/* Checks whether this run of the function isnt shooting yet, if it isnt and the gun is loaded
		 * and there is bullets left, a burst of it shoots a bullet */
		 
        if (opalio_cekaj == true) 
        {
        }
        
        else 
		{
		
			opalio_cekaj = true;
			
            

			/* Checks if the state of the gun allows for shooting, is loaded ammo and a bullet in the chamber is required */
            if ((reload_script_tomp.OnceReloaded==true) && (bulletStomp.Bullets >= 1))
            {
                
				/* Plays the back trigger animation and the muzzle flash effects */
                anim.Play("trigger_back");
				// eff_pucaj must be a direct child of this object's parent. It is found on each
				// shot.
				transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
				
				try{
                    _initScript_globalVar.a_PucajnEfekti();
                }catch(System.Exception){}
				
                DummyShell.GetComponent<SpriteRenderer>().enabled = true;
                aud.clip = GunShot;
                aud.Play();
                // Counted before the decrement, for the ad threshold in clip_script_tomp.
                P++;
                StartCoroutine(Shells());
                StartCoroutine(WaitAnim());
                // Started by name, so it must match WaitShells.
                StartCoroutine("WaitShells");
                GameObject go2 = GameObject.Find("gui_bullets");
                bulletStomp bull = (bulletStomp)go2.GetComponent(typeof(bulletStomp));
                bull.dec_bulets();
                
            }
            
			/* Checks if the trigger is unpresseasd if its not, set it to true*/
            if (pressed == false)
            {
                pressed = true;
				
				/* Plays sounds and an animation if the gun is still unloaded */
                if (reload_script_tomp.OnceReloaded == false)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
				
				/* If the plate (clip) isnt present in the gun, play sounds and an animation */
                if (clip_script_tomp.clip == false)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
				
				/* If there is no bullets left, play sounds and an animation */
                if (bulletStomp.Bullets == 0)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
            }
		opalio_cekaj = false;
        }
    }
    void OnMouseUp()
    {
        
		/* Plays appropriate animations and sets the variables to false so that the player may shoot */
        trigger_fwd();
		// Cleared so the next hold plays the pull, and the click when it cannot fire, again.
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
  
    }
	
	/* Simple efect that simulates a shell being fired */
    void ShellsAnim()                
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);

    }

	/* Waits until its played and plays the back animation on the realoaded part of the gun */
    IEnumerator WaitShells()
    {
        // Bolt forward after 0.022s, shell after another 0.03s, return after another 0.07s. The
        // total of 0.122s is slightly over fireRate, so the next shot's sequence can start before
        // this one ends.
        yield return new WaitForSeconds(0.022f);
        tomA["rel_part_fwd"].normalizedTime = 0.0f;
        tomA["rel_part_fwd"].speed = 4.0f;
        tomA.CrossFade("rel_part_fwd");
        yield return new WaitForSeconds(0.03f);
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
        ShellsAnim();
        yield return new WaitForSeconds(0.07f);
        tomA["rel_part_fwd"].normalizedTime = 1.0f;
        tomA["rel_part_fwd"].speed = -1.0f;
        tomA.CrossFade("rel_part_fwd");
    }
	
	/* Plays the parents animation that moves it seeming as a realistic camera recoil */
    IEnumerator WaitAnim()
    {
        // Recoil runs forward at 2.7 for 0.08s, then reverses from its end at -0.9.
        bta["Tompson_recoil"].normalizedTime = 0.0f;
        bta["Tompson_recoil"].speed = 2.7f;
        bta.Play("Tompson_recoil");
        yield return new WaitForSeconds(0.08f);
        bta["Tompson_recoil"].normalizedTime = 1.0f;
        bta["Tompson_recoil"].speed = -0.9f;
        bta.Play("Tompson_recoil");
    }

	// Shell part code
    IEnumerator Shells()
    {
        // 1.3s delays the shell sound until the shell would land.
        yield return new WaitForSeconds(1.3f);
        aud.PlayOneShot(Shells_falls);
    }


}
