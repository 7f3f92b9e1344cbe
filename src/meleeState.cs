/*
 * Melee state for enemy: fires the attack trigger on the first frame and then every 3 seconds,
 * leaving for rangedState when only in throw range or for idleState when no target remains.
 */
using UnityEngine;

public class meleeState : IenemyState
{
    private float attackTimer;
    private enemy Enemy;
    private float attackCoolDown = 3;
    private bool canAttack = true;


    public void Execute()
    {
        Attack();
        // Attack runs before these checks, so the frame that leaves the state can still start an
        // attack.
        if (Enemy.inThrowRange && !Enemy.inMeleeRange)
        {
            Enemy.changeState(new rangedState());
        }
        else if (Enemy.Target == null)
        {
            Enemy.changeState(new idleState());
        }
    }

    public void Enter(enemy Enemy)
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
        if(attackTimer >= attackCoolDown)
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
