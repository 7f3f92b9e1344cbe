/*
 * Patrol state for enemy: walks through Enemy.move for 1 to 9 whole seconds, since the int
 * Random.Range excludes 10, then goes idle; a target in throw range switches to rangedState.
 */
using UnityEngine;

public class patrolState : IenemyState
{
    private enemy Enemy;
    private float patrolTimer;
    private float patrolDuration;

    public void Execute()
    {
        patrol();

        Enemy.move();

        if (Enemy.Target != null && Enemy.inThrowRange)
        {
            Enemy.changeState(new rangedState());
        }
    }

    public void Enter(enemy Enemy)
    {
        patrolDuration = Random.Range(1, 10);
        this.Enemy = Enemy;
    }

    public void Exit()
    {
    }

    public void OnTriggerEnter(Collider2D other)
    {
        if (other.tag == "ninjaKunai")
        {
            // A kunai hit sets the player as target, which leads to rangedState once inThrowRange
            // holds.
            Enemy.Target = player.Instance.gameObject;
        }
    }

    private void patrol()
    {
        patrolTimer += Time.deltaTime;
        if (patrolTimer >= patrolDuration)
        {
            Enemy.changeState(new idleState());
        }
    }
}
