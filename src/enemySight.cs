/*
 * Acts as an enemy's view trigger: a collider tagged Player entering sets Enemy.Target to it, and
 * leaving clears it.
 */
using UnityEngine;

public class enemySight : MonoBehaviour {
    [SerializeField]
    private enemy Enemy;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            Enemy.Target = other.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Enemy.Target = null;
        }
    }
}
