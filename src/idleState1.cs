/*
 * Idle state for enemyWOThrow: sets animator speed to 0 and counts time, moving to patrolState1
 * once idleDuration elapses or as soon as Enemy.Target is set.
 */
using UnityEngine;

public class idleState1 : IenemyState1 {
    private enemyWOThrow Enemy;
    private float idleTimer;
    private float idleDuration;

    public void Execute()
    {
        if (Enemy.Target != null)
        {
            Enemy.changeState(new patrolState1());
        }
        idle();
    }

    public void Enter(enemyWOThrow Enemy)
    {
        idleDuration = Random.Range(1, 0);
        this.Enemy = Enemy;
    }

    public void Exit()
    {
    }

    public void OnTriggerEnter(Collider2D other)
    {
        if (other.tag == "ninjaKunai")
        {
            // Being struck by a kunai assigns the player as target, so the enemy reacts even from
            // outside its sight trigger.
            Enemy.Target = player.Instance.gameObject;
        }
    }

    private void idle()
    {
        Enemy.myAnimator.SetFloat("speed", 0);
        idleTimer += Time.deltaTime;

        if (idleTimer >= idleDuration)
        {
            Enemy.changeState(new patrolState1());
        }
    }
}
