using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* Set of animations that run depending whether the player is on a forward or a reverse
part of the reload */
public class reload_script_tomp : MonoBehaviour {

	/* Variables accessible by other classes */
    static public bool OnceReloaded;
    /// <summary>
    /// Both are statics read by the clip and trigger scripts. Start resets them because their
    /// values survive a scene reload.
    /// </summary>
    static public bool reloaded = false;

	/* Gets the animatons and audio sources */
    void OnEnable()
    {
        // OnEnable runs before Start and on each re-enable. Both lookups target "rel_button", so
        // it must hold the Animation and AudioSource.
        GameObject go = GameObject.Find("rel_button");
        anim = go.GetComponent<Animation>();

        GameObject go2 = GameObject.Find("rel_button");
        aud = go2.GetComponent<AudioSource>();

        MetakEff = GameObject.Find("Meci");

        DummyBullet = GameObject.Find("Metak11");
        // Hidden until a rack with a chambered round shows it.
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
    }
    void Start () {
        reloaded = false;
        OnceReloaded = false;
    }
    void rel_part_back()
    {
        anim["rel_part_back"].normalizedTime = 0.0f;
        // Speed 1.5 forward. rel_part_fwd plays the same clip from its end at -1.5.
        anim["rel_part_back"].speed = 1.5f;
        anim.CrossFade("rel_part_back");
    }
    void rel_part_fwd()
    {
        anim["rel_part_back"].normalizedTime = 1.0f;
        anim["rel_part_back"].speed = -1.5f;
        anim.CrossFade("rel_part_back");
    }
    void rel_part_backX3()
    {
        anim["rel_part_back"].normalizedTime = 0.0f;
        // Same clip at three times the normal 1.5 speed.
        anim["rel_part_back"].speed = 4.5f;
        anim.CrossFade("rel_part_back");
    }

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Locked;
	public AudioClip Bull_Fall;
    private Animation anim;
    private AudioSource aud;

    private GameObject MetakEff;
    private GameObject DummyBullet;

    void OnMouseDown(){
	
		/* Shakes the camera a bit */
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 1.7f;
		
		/* "Faked" realistic reloading animation based on if statements that check the wether the player 
		 * has reloaded before, what state IS the gun in (in bullet in chamber or not, loaded or not), and 
		 * plays accorind animations that are reversible */
        if (reloaded == false && OnceReloaded == true )
        {
            reloaded = true;
            rel_part_back();
            DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
            aud.PlayOneShot(Gun_Reload_Back);

            // Started by name, so the string must match WaitCaure exactly.
            StartCoroutine("WaitCaure");
            StartCoroutine(Bullets_Fall());
            GameObject go4 = GameObject.Find("gui_bullets");
            bulletStomp bull = (bulletStomp)go4.GetComponent(typeof(bulletStomp));
            bull.dec_bulets();
        }
        // The first rack from empty only chambers a round. Nothing is ejected and the count is
        // unchanged.
        if (reloaded == false && OnceReloaded == false )
        {
            rel_part_back();
            aud.PlayOneShot(Gun_Reload_Back);
            reloaded = true;
            OnceReloaded = true;
        }
    }
	
	/* Resets the reload state and plays reversed animations and sounds */
    void OnMouseUp() {
        shakeRotate.rotateFloat = 0.12f;
        shakeRotate.rotate = 0f;
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
        // Sets OnceReloaded for the trigger; the next block is for a release without a rack.
        if (reloaded == true)
        {
            rel_part_fwd();
            aud.PlayOneShot(Gun_Reload_Fwd);
            reloaded = false;
            OnceReloaded = true;
        }
        // Runs on a release without a rack once the gun has been racked.
        else if (OnceReloaded == true)
        {
            rel_part_fwd();
            aud.PlayOneShot(Gun_Reload_Fwd);
        }
    }
    
	// Runs the particle effect for realistic appereance
    IEnumerator WaitCaure()
    {
        // 0.08s lets the part travel back before the particle replaces the dummy.
        yield return new WaitForSeconds(0.08f);
        MetakAnim();
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
    }
	/* Yielded so that the bullet falling sound plays after the animation */
	IEnumerator Bullets_Fall()
    {
        yield return new WaitForSeconds(0.8f);
        aud.PlayOneShot(Bull_Fall);
    }
	
}
