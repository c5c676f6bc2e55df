using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	/* Deals with the players shooting, animations related to it and the effects */
public class trigger_script_m40 : MonoBehaviour {

	/* Variables that become true when a button is pressed and a int that holds the value
	 * of how many bullets has the player fired without reloading */
	static private bool pressed;
	static public bool trig_clicked = false;
    /// <summary>
    /// Counts shots fired since the last ad. The clip script resets it once it reaches four
    /// magazines.
    /// </summary>
    static public int P;

	/* Variables that handle the burst fire option */
	private float nextFire;
    /// <summary>
    /// 0.12s between shots, about 8.3 shots per second while Fire1 is held.
    /// </summary>
    public float fireRate = 0.12f;
	private bool opalio_cekaj;
	private bool opalio_single_ne_pucaj_vise;

	/* Sounds, animation components and effect objects */
	public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;

    private GameObject m16_go3;
    private GameObject m16_go2;
    private GameObject m16_go;
    private Animation anim;
    private AudioSource aud;
    private GameObject hg_go;
    private Animation bta;
    private Animation anim2;
    private GameObject CauraEff;
    private GameObject DummyShell;
    private Transform player;
	
	/* Gets the proper animation components and deactivated the "dummy" shell that fly
	 * after each shot*/
    void OnEnable()
    {
		// OnEnable runs before Start and again on every re-enable. Every named object must exist,
		// or the Find result is null.
		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();
			
		m16_go = GameObject.Find("rel_panel");
		anim2 = m16_go.GetComponent<Animation>();
		
        m16_go2 = GameObject.Find("trigger");
        anim = m16_go2.GetComponent<Animation>();
		
        m16_go3 = GameObject.Find("trigger");
        aud = m16_go3.GetComponent<AudioSource>();
        CauraEff = GameObject.Find("Caure");

        DummyShell = GameObject.Find("Caura11");
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
    }
	
	void Start(){
        trig_clicked = false;
		opalio_cekaj = false;
		// Statics survive a scene reload, so they are reset per scene.
		P = 0;
	}
	
	/* Function that plays the trigger animation (back animtion in this case) */
	void trigger_back()
	{
		anim["trigger_back"].normalizedTime = 0.0f;
		anim["trigger_back"].speed = 2.0f;
		anim.CrossFade("trigger_back");
	}
	
	/* Function that plays the trigger animation reversed making it move forward */
	void trigger_fwd()
	{
		anim["trigger_back"].normalizedTime = 1.0f;
		anim["trigger_back"].speed = -2.0f;
		anim.CrossFade("trigger_back");
	}
	
	/* Handles burst fire mode */
    void OnMouseOver()
    {
		
		// OnMouseOver runs every frame while the pointer is over the collider. nextFire is set
		// before any check, so clicks that cannot fire are throttled too.
		if(Input.GetButton ("Fire1") && (Time.time > nextFire))
        {	
		
			nextFire = Time.time + fireRate;

			
			/* If the trigger isnt pressed and a shot is fired */
			if(pressed == false){
				/* Set that it is being pressed, play the back animation, and play a weapon locked sound if it cannot fire */
				pressed = true;
				anim["trigger_back"].normalizedTime = 0.0f;
				anim["trigger_back"].speed = 2.0f;
				anim.CrossFade("trigger_back");
				if (lock_script_556.lock_locked || !reload_script_m40.OnceReloaded || bullets_m40.Bullets == 0)
					aud.PlayOneShot(Locked);
			}
			
			/* If the lock is deactivated or activated and is locked, run the shooting code */
			if((lock_script_556.lock_auto == true)||(lock_script_556.lock_locked == true))
                Pucaj();
        }
    }
	
	/* Shooting code */
	void Pucaj()
    {
        // opalio_cekaj is set on entry and cleared before the method returns.
        if (opalio_cekaj == true) 
        {
        }
        else 
		{
		
			opalio_cekaj = true;
			
			/* If the lock is deactivated, the weapon is loaded and there are bullets left */
            if ((lock_script_556.lock_locked == false && reload_script_m40.OnceReloaded == true) && (bullets_m40.Bullets >= 1)) 
            
            {	
				/* Play the back animation again and play the muzzle flash effects */
                anim.Play("trigger_back");
				// eff_pucaj must be a direct child of this object's parent. It is looked up on
				// every shot.
				transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
				
				try{
                    _initScript_globalVar.a_PucajnEfekti();
                }catch(System.Exception){}
				
                DummyShell.GetComponent<SpriteRenderer>().enabled = true;
                aud.clip = GunShot;
                aud.pitch = 1.2f;
                aud.Play();
                StartCoroutine(Shells());       
                // Started by name, so these strings must match the coroutine method names exactly.
                StartCoroutine("WaitShells"); 
                StartCoroutine("WaitAnim");

                // The panel snaps back at speed 4.4. WaitShells reverses it at -2 after 0.033s.
                anim2["rel_panel"].normalizedTime = 0.0f;
                anim2["rel_panel"].speed = 4.4f;
                anim2.CrossFade("rel_panel");
				// Counted before the decrement, for the ad threshold in the clip script.
				P++;
				
				/* Runs the bullet decrement code */
                GameObject go2 = GameObject.Find("gui_bullets");
                bullets_m40 bull = (bullets_m40)go2.GetComponent(typeof(bullets_m40));
                bull.dec_bulets();
                
            }
            
			/* If the trigger is not pressed and a shot is fired... */
            if (pressed == false)
            {
                pressed = true;
                
                /* Plays a locked weapon sound and the back animation */
                if (reload_script_m40.OnceReloaded == false)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
				
				/* If the clip is removed... */
                if (clip_script_556.clip == false)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
				
				/* If there is no bullets left... */
				if (bullets_m40.Bullets == 0)
                {
                    trigger_back();
                    aud.PlayOneShot(Locked);
                }
            }
			opalio_cekaj = false;
        }
    }
	/* Sets all needed bools used for the code in the Pucaj() function to false */
    void OnMouseUp()    
    {
        // Releasing always returns the trigger. The lock states below run the same reverse
        // animation again.
        trigger_fwd();
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
		
		/* Runs the proper trigger animations */
		if((lock_script_556.lock_auto == true)||(lock_script_556.lock_locked == true))
                trigger_fwd();
    }
	
	/* Shell particle code, same as for the bullets from another class */
	void ShellsAnim()                
    {
        // One shell particle per shot.
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
		
		try 
		{
			_initScript_globalVar.a_PucajnEfekti();
		}catch(System.Exception){}

    }

	IEnumerator WaitShells()
    {
        // After 0.033s the particle replaces the dummy shell sprite and the panel starts
        // returning.
        yield return new WaitForSeconds(0.033f);
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
        ShellsAnim();
        anim2["rel_panel"].normalizedTime = 1.0f;
        anim2["rel_panel"].speed = -2.0f;
        anim2.CrossFade("rel_panel");
    }
	
	/* Camera recoil code plugged into an animation that runs on the code
	 * returning the camera to default position*/
    IEnumerator WaitAnim()
    {
        // Recoil runs forward at 2.3 for 0.07s, then reverses from its end at -1.2. It always
        // starts from the end, however far it got.
        bta["M40_Smajser_recoil"].normalizedTime = 0.0f;
        bta["M40_Smajser_recoil"].speed = 2.3f;
        bta.Play("M40_Smajser_recoil");
        yield return new WaitForSeconds(0.07f);
        bta["M40_Smajser_recoil"].normalizedTime = 1.0f;
        bta["M40_Smajser_recoil"].speed = -1.2f;
        bta.Play("M40_Smajser_recoil");
    }
        
	/* Runs another animation for shells falling more realistically */
    IEnumerator Caure()
    {
        player = GameObject.Find("Caure").transform;
        // Loaded through Resources, so the prefab must sit under a Resources folder at
        // "Prefab/ShellAnimHold".
        GameObject go2 = (GameObject)Instantiate(Resources.Load("Prefab/ShellAnimHold"), player.transform.position, Quaternion.identity);
        go2.transform.parent = player;
        go2.transform.localScale = new Vector3(1f, 1f, 1f);

        Animation sr3 = player.GetComponent<Animation>();
        // The int overload excludes the upper bound, so caura is 1 to 5.
        int caura = UnityEngine.Random.Range(1, 6);

        switch (caura)
        {
            case 1:
                sr3.Play("m16_shell_anim_1");
                break;
            case 2:
                sr3.Play("m16_shell_anim_2");
                break;
            case 3:
                sr3.Play("m16_shell_anim_3");
                break;
            case 4:
                sr3.Play("m16_shell_anim_4");
                break;
            case 5:
                sr3.Play("m16_shell_anim_5");
                break;
            default:
                sr3.Play("m16_shell_anim_5");
                break;
        }

        yield return new WaitForSeconds(0.01f);
    }

    IEnumerator Shells()
    {
        // 1.3s delays the shell sound until the shell would land.
        yield return new WaitForSeconds(1.3f);
        aud.PlayOneShot(Shells_falls);
    }
}
