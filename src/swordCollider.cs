/*
 * Disables its own collider on touching an object tagged targetTag, so further contacts stop
 * registering.
 */
using UnityEngine;

public class swordCollider : MonoBehaviour {

    [SerializeField]
    private string targetTag;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == targetTag)
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
