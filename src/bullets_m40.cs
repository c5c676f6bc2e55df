/*
 * Keeps its own static magazine count, writes it as count/max into the txt_bullets_num Text each
 * frame, and clears reload_script_m40.OnceReloaded when the count is empty or exactly 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullets_m40 : MonoBehaviour {

    /// <summary>
    /// Shared by inc_bulets and all instances; Start sets it to 0.
    /// </summary>
    public static int Bullets = 30;
    public static int max_bullets = 30;
    private bullets_m40 bullets;
    public static void inc_bulets() {
        bullets_m40.Bullets++;
    }
    void Start() {
        GameObject go = GameObject.Find("txt_bullets_num");
        if (go == null) {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        bullets = go.GetComponent<bullets_m40>();

        Bullets = 0;
    }  
	// Update is called once per frame
	void Update ()
    {

        // A count of 5 displays as 5/30.
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text =
            bullets_m40.Bullets.ToString() + "/" + max_bullets.ToString();
        
        // Checked every frame, so OnceReloaded stays false while the count is 0.
        if(Bullets == 0)
        {
            reload_script_m40.OnceReloaded = false;
        }
    }
    public void dec_bulets()
    {
        if(!main_init._unlimitAmmo)
        {
            Bullets--;

            // Keeps the count at 0 or above.
            if (Bullets < 0)
            {
                Bullets = 0;
            }
        }
    }
    public void set_bulets(int i)
    {
        Bullets = i;

        // Uses the literal 30, so a changed max_bullets does not move this check.
        if (Bullets == 30)
        {
            reload_script_m40.OnceReloaded = false;
        }
    }
}
