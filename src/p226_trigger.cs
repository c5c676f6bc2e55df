/*
 * Fires the P226 while the left button is held over the trigger, with at most one attempt per
 * fireRate seconds and one shot per press. A shot needs the safety off, a chambered round and at
 * least one round counted. It plays effects, kicks the gun back, cycles the slide and hammer
 * through SendMessage and lowers the count. Otherwise, the first press after release plays a dry
 * click. The static P counts shots for the clip script, and p226_click here is separate from the
 * clip script's flag of the same name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class p226_trigger : MonoBehaviour
{
	public static bool p226_click = false;
	public static int P;

    bool pressed = false;

    public float fireRate = 0.15f;
    public AudioClip GUN_FIRE;
    public AudioClip Shells_falls1;
	public AudioClip Locked;

    float nextFire;

    Animation tga;
	Animation rpa;
    AudioSource tgs;
	
	GameObject hg_go;
	Animation bta;

    GameObject CauraEff;
    GameObject DummyShell;
	
	void Start () {
		p226_click = false;
		pressed = false;
		P = 0;
	}
	
	void OnEnable () {
		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();
		
		var go2 = GameObject.Find("p226_trigger");
        tgs = go2.GetComponent<AudioSource>();
        var go3 = GameObject.Find("p226_trigger");
        tga = go3.GetComponent<Animation>();
		var go4 = GameObject.Find("p226_reload_part");
        rpa = go4.GetComponent<Animation>();
		
        CauraEff = GameObject.Find("Caure");
        DummyShell = GameObject.Find("Caura11");
		
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void OnMouseOver() {
		if (Input.GetButton("Fire1") && Time.time > nextFire) {
			// With the default 0.15, holding the button retries every 0.15 s, but p226_click
			// blocks a second shot until OnMouseUp.
			nextFire = Time.time + fireRate;
				// The lock script sets these two flags as opposites, so this check passes in
				// either lock state and a locked gun still reaches the dry click.
				if(p226_lock_script.p226_fire == true || p226_lock_script.p226_locked == true)
				{Pucaj();}
		}
	}
	
	void trigger_back () {tga["p226_trigger_back"].normalizedTime = 0;tga["p226_trigger_back"].speed =  1;tga.CrossFade("p226_trigger_back");}
	void trigger_fwd () {tga["p226_trigger_back"].normalizedTime = 1;tga["p226_trigger_back"].speed = -1;tga.CrossFade("p226_trigger_back");} 
	
	bool opalio_cekaj;
	bool opalio_single_ne_pucaj_vise;
	void Pucaj (){
		if(opalio_cekaj)
			return;
		opalio_cekaj = true;
		
		#region klik pucaj
		if(p226_click == false)
		if(p226_lock_script.p226_locked == false)
		if(p226_reload_script.p226_OnceReloaded == true)
		if(p226_bullets.Bullets_P226 >= 1)
		{
			transform.parent.transform.Find ("eff_pucaj").GetComponent<ParticleSystem>().Play();
			try{ _initScript_globalVar.a_PucajnEfekti(); }catch (System.Exception){}
			GameObject.Find("SoundEff").SendMessage("Pucanj");
			DummyShell.GetComponent<SpriteRenderer>().enabled = true;
			trigger_back();
			p226_click = true;
			StartCoroutine(Shells());
			StartCoroutine("WaitShells");
			StartCoroutine (WaitAnim());
			
			GameObject.Find("p226_reload_part").SendMessage("rel_part_backX4");
			
			P++;
            // On the last round the slide stays back and p226_reloaded becomes true. WaitShells
            // then finds the count at 0 and does not send the slide forward.
            if(p226_bullets.Bullets_P226 == 1 && !main_init._unlimitAmmo)
			{GameObject.Find("p226_reload_part").SendMessage("rel_part_backX4"); p226_reload_script.p226_reloaded = true;}
			
			GameObject.Find("p226_back_trigger").SendMessage("b_trig_fwd");
			GameObject.Find("p226_back_trigger").SendMessage("b_trig_back");
			p226_back_trigger.p226_trigger = true;
			
			GameObject go = GameObject.Find("p226_gui_bullets");
			p226_bullets p226_bulets = (p226_bullets)go.GetComponent(typeof(p226_bullets));
			// The decrement runs in this frame, before WaitShells reads the count 0.033 s later.
			p226_bulets.dec_bulets_p226();
		}
		#endregion
		// Only the first press after release plays the dry click, so holding the button does not
		// repeat it; a press that fired (p226_click) plays none.
		if(pressed == false && p226_click == false)
		{
		 pressed = true;
		#region ne mogu pucati brava
		 // Each failed condition plays its own click, so several can sound together; for example,
		 // a locked gun with no magazine plays two.
		 if(p226_reload_script.p226_OnceReloaded == false)
		 { trigger_back ();
           tgs.PlayOneShot(Locked);
		 }
		 if(p226_lock_script.p226_locked == true)
		 { trigger_back ();
           tgs.PlayOneShot(Locked);
		 }
		 if(p226_clip_script.p226_click == false)
		 { trigger_back ();
           tgs.PlayOneShot(Locked);
		 }
		 if(p226_bullets.Bullets_P226 == 0)
		 { trigger_back ();
           tgs.PlayOneShot(Locked);
		 }
		#endregion
		}
		opalio_cekaj = false;
	}

	void OnMouseUp()
    {
        pressed = false;
		trigger_fwd();
		#region Ne pucaj kad pustis okidac - mozes pucati zbog user experiencea
		// Clearing p226_click re-arms firing for the next press.
		if(p226_click == true)
		{
			p226_click = false;
				trigger_fwd ();
		}
		#endregion
    }
	
	void ShellsAnim() { CauraEff.GetComponent<ParticleSystem>().Emit(1); }
	IEnumerator WaitShells(){
		yield return new WaitForSeconds(0.033f);
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
		ShellsAnim(); 
		if(p226_bullets.Bullets_P226 == 0){}else
		{
		GameObject.Find("p226_reload_part").SendMessage("rel_part_fwd");
		yield return new WaitForSeconds(0.05f);
		GameObject.Find("p226_reload_part").SendMessage("zvuk_repetira");
		} 
	}
    IEnumerator WaitAnim (){
		
		// Recoil plays forward at 2.7x speed for 0.085 s, then from the end at -1.5x back to rest.
		bta["p226_recoil_back"].normalizedTime =  0;
		bta["p226_recoil_back"].speed =   2.7f;
		bta.Play ("p226_recoil_back");
		yield return new WaitForSeconds(0.085f);	
		
		bta["p226_recoil_back"].normalizedTime = 1;
		bta["p226_recoil_back"].speed =  -1.5f;
		bta.Play ("p226_recoil_back");
		
	}
	IEnumerator Shells(){
		yield return new WaitForSeconds(1.1f);
		
		tgs.PlayOneShot(Shells_falls1);
	}
}
