/*
 * Carries one trigger point's sizes, colour, speeds, child components and service from
 * TriggerPointBehaviour into TriggerPointController.Initialize as a single argument.
 */
using UnityEngine;

public class TriggerPointControllerInfo
{
    public GameObject triggerParent;

    public float circleStartSize;
    public float circleMaxSize;
    public float arrowStartSize;

    public Color componentColor;

    public float arrowSpeed;
    public float passThroughSpeed;

    public TriggerCircle circleChild;
    public TriggerArrow arrow1Child;
    public TriggerArrow arrow2Child;

    public UnityService unityService;
}
