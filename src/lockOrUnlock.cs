/*
 * Shows the forest level as locked or unlocked from saved PlayerPrefs and lets the player buy it
 * with coins; the balance is the "coins" key that player pickups increase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class lockOrUnlock : MonoBehaviour
{

    [SerializeField]
    private GameObject btnLockForest;

    [SerializeField]
    private GameObject btnforest;

    [SerializeField]
    private GameObject bckground1;

    [SerializeField]
    private GameObject bckground2;

    [SerializeField]
    private Text coinTxt;

    int lock1;
    int lock2;
    int coins;

    private void Awake()
    {
        // Missing keys read as 0, so with nothing saved the forest starts locked and the balance
        // shows 0.
        lock1 = PlayerPrefs.GetInt("lock1");
        lock2 = PlayerPrefs.GetInt("lock2");
        coins = PlayerPrefs.GetInt("coins");
    }

    // Use this for initialization
    void Start()
    {
        coinTxt.text = coins.ToString();
        if(lock1 > 0)
        {
            btnLockForest.SetActive(false);
            btnforest.SetActive(true);
            bckground1.SetActive(false);
        }
        else
        {
            btnLockForest.SetActive(true);
            btnforest.SetActive(false);
            bckground1.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Lock1()
    {
        coins= PlayerPrefs.GetInt("coins");
        // The balance must exceed 3000, not equal it: with 3000 the purchase fails, with 3001 it
        // succeeds and leaves 1.
        if (coins > 3000)
        {
            PlayerPrefs.SetInt("coins", coins-3000);
            PlayerPrefs.SetInt("lock1", 1);
            btnLockForest.SetActive(false);
            btnforest.SetActive(true);
            bckground1.SetActive(false);
            // Read back from PlayerPrefs so the label shows the stored balance.
            coins = PlayerPrefs.GetInt("coins");
            coinTxt.text = coins.ToString();
        }
    }
}
