/*
 * Showing activates the given close-up, makes the panel visible and interactable, and marks the
 * player as inspecting; closing undoes all three for the stored close-up, so it needs a show
 * before it.
 */
using UnityEngine;

/// <summary>
/// Shows one close-up at a time on the close-up panel.
/// </summary>
public class InspectManager : MonoBehaviour
{
    public CanvasGroup inspectObjectsCanvasGroup;

    GameObject currentInspectObject;

    public void ShowInspectObject(GameObject inspectObject)
    {
        currentInspectObject = inspectObject;
        currentInspectObject.SetActive(true);
        SetPanelShown(true);
        Container.GameManager.Player.IsInspecting = true;
    }

    public void CloseCurrentInspectObject()
    {
        currentInspectObject.SetActive(false);
        SetPanelShown(false);
        Container.GameManager.Player.IsInspecting = false;
    }

    void SetPanelShown(bool value)
    {
        inspectObjectsCanvasGroup.alpha = value ? 1f : 0f;
        inspectObjectsCanvasGroup.interactable = value;
    }
}
