/*
 * Moves a thrown knife at constant velocity along the direction given to initialize, and destroys
 * it once no camera renders it or it touches a MainCamera-tagged trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class kunai : MonoBehaviour
{

    [SerializeField]
    private float speed;

    private Rigidbody2D myRigidBody;

    private Vector2 direction;

    // Use this for initialization
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so the knife keeps speed times direction; until initialize is
        // called the direction is zero and it does not move.
        myRigidBody.velocity = direction * speed;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void initialize(Vector2 direction)
    {
        this.direction = direction;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
}
