using UnityEngine;

/// <summary>
/// Throws every throwCoolDown (3 s) while chasing the target. Switches to melee in melee range, or
/// to idle when the target is lost.
/// </summary>
public class rangedState : IenemyState
{
    private enemy Enemy;
    private float throwTimer;
    private float throwCoolDown = 3;
    private bool canThrow = true;

    public void Execute()
    {
        throwKnife();
        if (Enemy.inMeleeRange)
        {
            Enemy.changeState(new meleeState());
        }
        else if (Enemy.Target != null)
        {
            Enemy.move();
        }
        else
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

    /// <summary>
    /// canThrow starts true, so the first throw happens on entry and later ones at 3, 6, 9 s.
    /// </summary>
    private void throwKnife()
    {
        throwTimer += Time.deltaTime;
        if (throwTimer >= throwCoolDown)
        {
            canThrow = true;
            throwTimer = 0;
        }

        if (canThrow)
        {
            canThrow = false;
            Enemy.myAnimator.SetTrigger("throw");
        }
    }
}
