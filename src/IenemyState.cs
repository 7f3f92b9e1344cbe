using UnityEngine;

/// <summary>
/// A state of enemy's state machine.
/// </summary>
public interface IenemyState
{
    void Execute();
    void Enter(enemy Enemy);
    void Exit();
    void OnTriggerEnter(Collider2D other);
}
