/*
 * Shows or hides one assigned UI object: toggle flips its active flag, deactivate forces it off,
 * and both do nothing when unassigned.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public GameObject uiElement;

    public void ToggleUI()
    {
        if (uiElement != null)
        {
            uiElement.SetActive(!uiElement.activeSelf);
        }
    }

    public void DeactivateUI()
    {
        if (uiElement != null)
        {
            uiElement.SetActive(false);
        }
    }
}
