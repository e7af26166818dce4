/*
 * Collision sensor on one arrow. While it overlaps its paired arrow it has the controller resize
 * the circle each physics step, and when they separate it resets the circle.
 */
using UnityEngine;

public class TriggerArrow : MonoBehaviour
{
    [HideInInspector] public GameObject otherArrow;
    [HideInInspector] public TriggerPointController controller;
    [HideInInspector] public float speed = 1.0f;

    public void OnTriggerStay2D(Collider2D otherArrowCollider)
    {
        if (otherArrowCollider.gameObject.Equals(otherArrow))
        {
            controller.UpdateCircle();
        }
    }

    public void OnTriggerExit2D(Collider2D otherArrowCollider)
    {
        if (otherArrowCollider.gameObject.Equals(otherArrow))
        {
            controller.DisableCircle();
        }
    }
}
