using UnityEngine;

public class multiArena : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Always announces round 1 when the arena scene starts.
        FindObjectOfType<messageBox>().GetComponent<messageBox>().messageShow("ROUND: " + 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
