/*
 * Keeps a current and a maximum value and mirrors every change into the linked barHealth through
 * the property setters.
 */
using UnityEngine;

[System.Serializable]
public class statBar {

    [SerializeField]
    private barHealth bar;

    [SerializeField]
    private float maxVal;

    [SerializeField]
    private float currentVal;

    public float CurrentVal
    {
        get
        {
            return currentVal;
        }

        set
        {
            currentVal = value;
            bar.Value = currentVal;
        }
    }

    public float MaxVal
    {
        get
        {
            return maxVal;
        }

        set
        {
            bar.maxVal = value;
            this.maxVal = value;
        }
    }

    public void Initialize()
    {
        // Runs each field through its setter so the bar receives the serialized values;
        // player.Start calls this once.
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
