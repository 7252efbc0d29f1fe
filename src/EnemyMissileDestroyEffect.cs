using UnityEngine;


public class EnemyMissileDestroyEffect : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("enemyDestroyMissileEffect");
        // The effect removes itself after the state length reported in Start.
        Destroy(this.gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }
}
