/*
 * Patrol state for enemyWOThrow: moves each frame for a random 1 to 9 seconds before going idle,
 * but any Target switches it to rangedState1 at once, with no range check.
 */
using UnityEngine;

public class patrolState1 : IenemyState1 {
    private enemyWOThrow Enemy;
        private float patrolTimer;
        private float patrolDuration;

    public void Execute()
    {
        patrol();

        Enemy.move();

        if (Enemy.Target != null)
        {
            Enemy.changeState(new rangedState1());
        }
    }

    public void Enter(enemyWOThrow Enemy)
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
            Enemy.Target = player.Instance.gameObject;
        }
    }

    private void patrol()
    {
        // Timer and duration belong to the instance, so each new patrolState1 counts from zero.
        patrolTimer += Time.deltaTime;
        if (patrolTimer >= patrolDuration)
        {
            Enemy.changeState(new idleState1());
        }
    }
}
