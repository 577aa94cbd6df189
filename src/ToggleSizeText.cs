/*
 * Deactivates the GameObject it is on whenever ToggleState is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSizeText : MonoBehaviour
{
    public void ToggleState()
    {
        gameObject.SetActive(false);
    }
}
