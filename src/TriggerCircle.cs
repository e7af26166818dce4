/*
 * Forwards mouse presses on this object's collider to the controller's click handler.
 */
using UnityEngine;

public class TriggerCircle : MonoBehaviour
{
    [HideInInspector] public TriggerPointController controller;

    public void OnMouseDown()
    {
        controller.OnCircleClicked();
    }
}
