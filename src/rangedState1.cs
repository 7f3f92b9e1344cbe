using UnityEngine;

/// <summary>
/// Chases the target until it is in melee range. Idles when the target is lost.
/// </summary>
public class rangedState1 : IenemyState1 {
    private enemyWOThrow Enemy;

    public void Execute()
    {
        if (Enemy.inMeleeRange)
        {
            Enemy.changeState(new meleeState1());
        }
        else if (Enemy.Target != null)
        {
            Enemy.move();
        }
        else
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
}
