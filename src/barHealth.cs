using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The health bar that statBar drives. Shows Value / maxVal as the fill of its image.
/// </summary>
public class barHealth : MonoBehaviour
{
    [SerializeField]
    private Image content;

    public float maxVal { get; set; }

    public float Value
    {
        set
        {
            content.fillAmount = value / maxVal;
        }
    }
}
