/*
 * Wraps a UI Slider: InitializeValue sets the maximum and fills the bar, and ChangeValue moves it
 * to a new health value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    private Slider slider;

    void Awake()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// The Slider clamps to its range, so negative health shows as an empty bar.
    /// </summary>
    public void ChangeValue(int value)
    {
        slider.value = value;
    }

    public void InitializeValue(int health)
    {
        slider.maxValue = health;
        slider.value = slider.maxValue;
    }
}
