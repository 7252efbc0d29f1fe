/*
 * Starts the jetEffect animation state on this object's Animator at start.
 */
using UnityEngine;

public class jetEffect : MonoBehaviour
{
    private Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("jetEffect");
    }
}
