/*
 * Scene component for one trigger point that holds its inspector settings and child references and
 * hands them to a TriggerPointController. Construct may overwrite those fields and supply a
 * controller and service. Initialize then creates defaults for whichever are missing, packs the
 * fields into a TriggerPointControllerInfo and initializes the controller. After that, Update
 * moves the arrows every frame and the observer methods pass registrations on to the controller.
 */
using UnityEngine;

public class TriggerPointBehaviour : MonoBehaviour
{
    /// <summary>
    /// Read when Initialize runs, so the colour must be set before Initialize to take effect.
    /// </summary>
    public Color color;

    [SerializeField] private float circleStartScale;
    [SerializeField] private float maxCircleScale;
    [SerializeField] private float arrowScale;

    [SerializeField] private float arrowSpeed;
    [SerializeField] private float passThroughSpeed;

    [SerializeField] private TriggerCircle circle;
    [SerializeField] private TriggerArrow arrow1;
    [SerializeField] private TriggerArrow arrow2;

    private TriggerPointController controller;
    private UnityService service;

    public void Construct(TriggerPointController triggerPointController, TriggerPointControllerInfo info)
    {
        controller = triggerPointController;

        circleStartScale = info.circleStartSize;
        maxCircleScale = info.circleMaxSize;
        arrowScale = info.arrowStartSize;

        color = info.componentColor;

        arrowSpeed = info.arrowSpeed;
        passThroughSpeed = info.passThroughSpeed;

        circle = info.circleChild;
        arrow1 = info.arrow1Child;
        arrow2 = info.arrow2Child;

        service = info.unityService;
    }

    public void Initialize()
    {
        // Initialize must run before Update or either observer method, since they all use
        // controller.
        if (controller == null)
        {
            controller = new TriggerPointController();
        }
        if (service == null)
        {
            service = new UnityService();
        }

        // The info is built from the fields as they are at this moment, so later changes to them
        // do not reach the controller.
        TriggerPointControllerInfo info = SetupControllerInfo();
        controller.Initialize(info);
    }

    public void Update()
    {
        controller.UpdateArrows();
    }

    public void AddRemovalObserver(TriggerPointController.ReadyForRemoval observer)
    {
        controller.AddRemovalObserver(observer);
    }

    public void AddCircleClickedObserver(TriggerPointController.CircleClicked observer)
    {
        controller.AddCircleClickedObservers(observer);
    }

    private TriggerPointControllerInfo SetupControllerInfo()
    {
        TriggerPointControllerInfo info = new TriggerPointControllerInfo();

        // This game object is what removal observers later receive for destruction.
        info.triggerParent = gameObject;
        info.circleStartSize = circleStartScale;
        info.circleMaxSize = maxCircleScale;
        info.arrowStartSize = arrowScale;
        info.componentColor = color;
        info.arrowSpeed = arrowSpeed;
        info.passThroughSpeed = passThroughSpeed;
        info.circleChild = circle;
        info.arrow1Child = arrow1;
        info.arrow2Child = arrow2;
        info.unityService = service;

        return info;
    }
}
