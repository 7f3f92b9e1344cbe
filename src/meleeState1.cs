/*
 * Melee state for enemyWOThrow: fires the attack trigger on the first frame and then once every 3
 * seconds of accumulated time while the target stays in melee range.
 */
using UnityEngine;

public class meleeState1 : IenemyState1 {
    private float attackTimer;
    private enemyWOThrow Enemy;
    private float attackCoolDown = 3;
    private bool canAttack = true;


    public void Execute()
    {
        Attack();
        // inMeleeRange is false when Target is null, so losing the target also sends the enemy to
        // rangedState1.
        if (!Enemy.inMeleeRange)
        {
            Enemy.changeState(new rangedState1());
        }
        else if (Enemy.Target == null)
        {
            Enemy.changeState(new idleState1());
        }
    }

    public void Enter(enemyWOThrow Enemy)
    {
        this.Enemy = Enemy;
    }

    public void Exit()
    {
    }

    public void OnTriggerEnter(Collider2D other)
    {
    }

    private void Attack()
    {
        attackTimer += Time.deltaTime;
        if (attackTimer >= attackCoolDown)
        {
            canAttack = true;
            attackTimer = 0;
        }

        if (canAttack)
        {
            canAttack = false;
            Enemy.myAnimator.SetTrigger("attack");
        }
    }
}
