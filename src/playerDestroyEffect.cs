/*
 * Plays the destroyPlayer animation, then removes the object after the current animator state's
 * length.
 */
using UnityEngine;

public class playerDestroyEffect : MonoBehaviour
{
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("destroyPlayer");
        Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }


}
