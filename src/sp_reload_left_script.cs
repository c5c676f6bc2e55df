/*
 * Pressing the mouse on this object plays the back animation of the scene object
 * sp_010_reload_part_left, and releasing it plays the forward animation; the object is looked up
 * by name on every click.
 */
using UnityEngine;

public class sp_reload_left_script : MonoBehaviour
{
    public static bool sp_reloaded_l = false;
    public AudioClip Locked;

    void OnMouseDown()
    {
        GameObject lockBack = GameObject.Find("sp_010_reload_part_left");
        Animation L1 = lockBack.GetComponent<Animation>();
        L1.Play("sp_reload_part_left_back");
    }

    void OnMouseUp()
    {
        GameObject lockBack = GameObject.Find("sp_010_reload_part_left");
        Animation L1 = lockBack.GetComponent<Animation>();
        L1.Play("sp_reload_part_left_fwd");
    }

    // Use this for initialization
    void Start()
    {
    }



    // Update is called once per frame
    void Update()
    {
    }
}
