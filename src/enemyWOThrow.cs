/*
 * Drives a melee-only enemy through IenemyState1 objects. Update calls Execute on the current
 * state each frame unless the enemy is dead or taking damage, and the states call back into move,
 * changeState and Target. Target is set by sight triggers and kunai hits, and cleared when the
 * player's dead event fires. Each hit costs 10 health, the killing hit of a life drops one coin,
 * and death restores health and position so the enemy can be reused.
 */
using System.Collections;
using UnityEngine;

public class enemyWOThrow : character
{
    private IenemyState1 currentState;

    [SerializeField]
    private AudioSource audio;

    [SerializeField]
    private Transform startpos;

    [SerializeField]
    private float meleeRange;
    [SerializeField]
    private float throwRange;
    [SerializeField]
    private Transform leftEdge;
    [SerializeField]
    private Transform rightEdge;
    private bool dropItem = true;

    public GameObject Target { get; set; }
    public bool inMeleeRange
    {
        get
        {
            if(Target!=null)  return Vector2.Distance(transform.position, Target.transform.position) <= meleeRange;
            return false;
        }
    }

    public override void Start()
    {
        audio = GetComponent<AudioSource>();
        base.Start();
        // Every player death now clears this enemy's target through removeTarget.
        player.Instance.dead += new DeadEventHandler(removeTarget);
        // A state must exist before the first Update, since Update and OnTriggerEnter2D call
        // currentState directly.
        changeState(new idleState1());
    }

    private void LookAtTarget()
    {
        if (Target != null)
        {
            float xDir = Target.transform.position.x - transform.position.x;
            if(xDir < 0 && facingRight || xDir > 0 && !facingRight)
            {
                changeDirection();
            }
        }
    }

    public void removeTarget()
    {
        Target = null;
        changeState(new patrolState1());
    }

    private void Update()
    {
        if (!isDead)
        {
            if (!TakingDamage)
            {
                currentState.Execute();
            }
            LookAtTarget();
        }
    }

    public void changeState(IenemyState1 newState)
    {
        if(currentState != null)
        {
            currentState.Exit();
        }

        currentState = newState;
        currentState.Enter(this);
    }

    public void move()
    {
        if (!Attack)
        {
            // The enemy walks only while its next step stays between leftEdge and rightEdge in the
            // facing direction; at an edge the reaction depends on the state type.
            if ((getDirection().x > 0 && transform.position.x < rightEdge.position.x) || (getDirection().x < 0 && transform.position.x > leftEdge.position.x))
            {
                myAnimator.SetFloat("speed", 1);
                transform.Translate(getDirection() * movementSpeed * Time.deltaTime);
            }
            else if(currentState is patrolState1)
            {
                changeDirection();
            }
            else if(currentState is rangedState1)
            {
                // Dropping Target lets idleState1 wait out its timer instead of switching straight
                // back to patrol.
                Target = null;
                changeState(new idleState1());
            }
        }
    }

    public Vector2 getDirection()
    {
        return facingRight ? Vector2.right : Vector2.left;
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        currentState.OnTriggerEnter(other);
    }

    public override bool isDead
    {
        get
        {
            return health <= 0;
        }
    }

    public override IEnumerator TakeDamage()
    {
        health -= 10;
        if (!isDead)
        {
            myAnimator.SetTrigger("damage");
        }
        else
        {
            if (dropItem)
            {
                audio.Play();
                // The coin appears 2 units above the enemy, and its collider is set to ignore this
                // enemy's collider so the two never collide.
                GameObject coin = Instantiate(gameManager.Instance.CoinPrefabs, new Vector3(transform.position.x, transform.position.y + 2), Quaternion.identity);
                Physics2D.IgnoreCollision(coin.GetComponent<Collider2D>(), GetComponent<Collider2D>());
                dropItem = false;
            }
            
                
            myAnimator.SetTrigger("dead");
            yield return null;
        }
    }

    public override void death()
    {
        dropItem = true;
        myAnimator.ResetTrigger("dead");
        myAnimator.SetTrigger("idle");
        health = 10;
        // With health reset to 10 and each hit removing 10, a respawned enemy dies to one hit: 10
        // - 10 = 0, and isDead tests health <= 0.
        transform.position = startpos.position;
    }
}
