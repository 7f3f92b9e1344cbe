using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the player and the enemies: facing, speed, health, knife throwing and damage from the
/// triggers tagged as damage sources.
/// </summary>
public abstract class character : MonoBehaviour
{
    [SerializeField]
    protected float movementSpeed;

    [SerializeField]
    protected int health;

    [SerializeField]
    private GameObject knifePrefab;

    [SerializeField]
    private Transform knifePos;

    [SerializeField]
    private List<string> damageSources;

    protected bool facingRight;

    public Animator myAnimator { get; private set; }

    public bool Attack { get; set; }

    public bool TakingDamage { get; set; }

    public abstract bool isDead { get; }

    public virtual void Start()
    {
        facingRight = true;
        myAnimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Turns round by flipping localScale.x.
    /// </summary>
    public void changeDirection()
    {
        facingRight = !facingRight;
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// The throw clip's event. The knife starts at knifePos and flies the way this one faces.
    /// </summary>
    public virtual void throwKnife(int value)
    {
        GameObject knife = Instantiate(knifePrefab, knifePos.position, Quaternion.identity);
        knife.GetComponent<kunai>().initialize(facingRight ? Vector2.right : Vector2.left);
    }

    public abstract IEnumerator TakeDamage();

    public abstract void death();

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (damageSources.Contains(other.tag))
        {
            StartCoroutine(TakeDamage());
        }
    }
}
