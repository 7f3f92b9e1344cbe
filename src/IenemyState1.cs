using UnityEngine;

/// <summary>
/// A state of enemyWOThrow's state machine.
/// </summary>
public interface IenemyState1
{
    void Execute();
    void Enter(enemyWOThrow Enemy);
    void Exit();
    void OnTriggerEnter(Collider2D other);
}
