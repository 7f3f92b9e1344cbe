/*
 * Turns off physics contacts, in Awake, between this object's collider and up to four assigned
 * colliders.
 */
using UnityEngine;

public class ignoreCollision : MonoBehaviour {

    [SerializeField]
    private Collider2D other;

    [SerializeField]
    private Collider2D other2;
    [SerializeField]
    private Collider2D other3;
    [SerializeField]
    private Collider2D other4;

    private void Awake()
    {
        // The first collider is used without a null check, so it must be assigned; the other three
        // are optional and skipped when empty.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), other, true);
        if (other2 != null)
        {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), other2, true);
        }
        if(other3 != null)
        {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), other3, true);
        }
        if (other4 != null)
        {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), other4, true);
        }
    }
}
