/*
 * Tracks a magazine count in a static field shared by every instance, writes it as count/max into
 * a UI Text each frame, and clears reload_script_tomp.OnceReloaded when the count is empty or
 * exactly 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class bulletStomp : MonoBehaviour
{

    /// <summary>
    /// Static, so inc_bulets and every instance share one count; Start resets it to 0.
    /// </summary>
    public static int Bullets = 30;
    public static int max_bullets = 30;


    private bulletStomp bullets;



    public static void inc_bulets()
    {
        bulletStomp.Bullets++;
    }
    void Start()
    {
        GameObject go = GameObject.Find("txt_bullets_num");
        if (go == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        bullets = go.GetComponent<bulletStomp>();

        Bullets = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // With Bullets at 12 the text reads 12/30.
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = 
            bulletStomp.Bullets.ToString()+"/"+max_bullets.ToString();
        
        // Runs every frame, so OnceReloaded stays false while the count is 0.
        if(Bullets == 0)
        {
            reload_script_tomp.OnceReloaded = false;
        }
    }




    public void dec_bulets()
    {
        if(!main_init._unlimitAmmo)
        {
            Bullets--;

            // A decrement at 0 gives -1, which is clamped back to 0.
            if (Bullets < 0)
            {
                Bullets = 0;
            }
        }
    }
    public void set_bulets(int i)
    {
        Bullets = i;

        // Compared with the literal 30, not max_bullets.
        if (Bullets == 30)
        {
            reload_script_tomp.OnceReloaded = false;
        }
    }
}
