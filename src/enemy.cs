using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy run by an IenemyState state machine. It throws knives within throwRange and attacks in
/// melee, and its walking is kept between leftEdge and rightEdge.
/// </summary>
public class enemy : character
{
    private IenemyState currentState;

    [SerializeField]
    private float meleeRange;
    [SerializeField]
    private float throwRange;
    [SerializeField]
    private Transform leftEdge;
    [SerializeField]
    private Transform rightEdge;

    public GameObject Target { get; set; }

    public bool inMeleeRange
    {
        get
        {
            return Target != null && Vector2.Distance(transform.position, Target.transform.position) <= meleeRange;
        }
    }

    public bool inThrowRange
    {
        get
        {
            return Target != null && Vector2.Distance(transform.position, Target.transform.position) <= throwRange;
        }
    }

    public override void Start()
    {
        base.Start();
        player.Instance.dead += new DeadEventHandler(removeTarget);
        changeState(new idleState());
    }

    public void removeTarget()
    {
        Target = null;
        changeState(new patrolState());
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

    private void LookAtTarget()
    {
        if (Target != null)
        {
            float xDir = Target.transform.position.x - transform.position.x;
            if (xDir < 0 && facingRight || xDir > 0 && !facingRight)
            {
                changeDirection();
            }
        }
    }

    public void changeState(IenemyState newState)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }

        currentState = newState;
        currentState.Enter(this);
    }

    /// <summary>
    /// Moves only while the next step stays inside the edges. At an edge, a patrolling enemy turns
    /// round and an enemy in rangedState drops its target and idles.
    /// </summary>
    public void move()
    {
        if (!Attack)
        {
            Vector2 direction = facingRight ? Vector2.right : Vector2.left;
            if ((facingRight && transform.position.x < rightEdge.position.x) || (!facingRight && transform.position.x > leftEdge.position.x))
            {
                myAnimator.SetFloat("speed", 1);
                transform.Translate(direction * movementSpeed * Time.deltaTime);
            }
            else if (currentState is patrolState)
            {
                changeDirection();
            }
            else if (currentState is rangedState)
            {
                Target = null;
                changeState(new idleState());
            }
        }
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

    /// <summary>
    /// Each hit removes 10 health.
    /// </summary>
    public override IEnumerator TakeDamage()
    {
        health -= 10;
        myAnimator.SetTrigger(isDead ? "dead" : "damage");
        yield return null;
    }

    /// <summary>
    /// The dead clip's event: the enemy leaves the scene.
    /// </summary>
    public override void death()
    {
        Destroy(gameObject);
    }
}
