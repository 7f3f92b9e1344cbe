/*
 * Holds the coin prefab and the collected-coin count as a lazily found singleton; setting
 * CollectedCoint also refreshes the coin label.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{
    [SerializeField]
    private Text coinTxt;

    private int collectedCoint;

    public int CollectedCoint
    {
        get
        {
            return collectedCoint;
        }

        set
        {
            // The label is written before the field, so coinTxt must be assigned for coin pickups
            // to work.
            coinTxt.text = value.ToString();
            collectedCoint = value;
        }
    }

    [SerializeField]
    private GameObject coinPrefabs;

    private static gameManager instance;

    public GameObject CoinPrefabs
    {
        get
        {
            return coinPrefabs;
        }
    }

    public static gameManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Found on first access and then cached; stays null when the scene has no
                // gameManager.
                instance = FindObjectOfType<gameManager>();
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
