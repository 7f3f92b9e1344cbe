/*
 * Moves childTransform back and forth between its starting local position and transformB's, and
 * carries a Player that lands on it by parenting it to the child.
 */
using UnityEngine;
public class platformMovement : MonoBehaviour {

    private Vector3 posA;

    private Vector3 posB;

    [SerializeField]
    private float speed;

    private Vector3 nextPos;

    [SerializeField]
    private Transform childTransform;

    [SerializeField]
    private Transform transformB;

	// Use this for initialization
	void Start () {
        posA = childTransform.localPosition;
        posB = transformB.localPosition;
        nextPos = posB;
	}
	
	// Update is called once per frame
	void Update () {
        Move();
	}

    private void Move()
    {
        // MoveTowards stops at nextPos rather than passing it, and within 0.1 units of it the
        // destination swaps to the other end.
        childTransform.localPosition = Vector3.MoveTowards(childTransform.localPosition, nextPos, speed * Time.deltaTime);

        if(Vector3.Distance(childTransform.localPosition, nextPos) <= 0.1)
        {
            changeDestination();
        }
    }

    private void changeDestination()
    {
        nextPos = nextPos != posA ? posA : posB;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Layer 9 is the layer layerBehaviour leaves unchanged, and parenting makes the player
            // move with the platform.
            other.gameObject.layer = 9;
            other.transform.SetParent(childTransform);
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        // Unparents whatever leaves contact, tagged Player or not.
        other.transform.SetParent(null);
    }
}
