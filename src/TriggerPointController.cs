/*
 * Runs one trigger point in plain C#. Each frame both arrows move along their own up direction at
 * arrowSpeed, dropping to passThroughSpeed while TriggerArrow reports them overlapping. During
 * that overlap the circle is scaled from the distance between the arrows, and it is reset when
 * they part. A click reports the circle's scale as a fraction of the maximum. Once an arrow drifts
 * sideways beyond its starting offset, removal observers receive the parent object. Initialize
 * must run before the update and click methods.
 */
using UnityEngine;

public class TriggerPointController
{
    public delegate void CircleClicked(float percent);
    public delegate void ReadyForRemoval(GameObject triggerPoint);

    private ReadyForRemoval removalListeners;
    private CircleClicked circleClickedObservers;

    private GameObject parent;
    private TriggerCircle circle;
    private float circleStartSize;
    private float circleMaxScale;

    private TriggerArrow arrow1;
    private TriggerArrow arrow2;
    private UnityService service;
    private float arrowSpeed;
    private float passThroughSpeed;

    /// <summary>
    /// Set and cleared only by UpdateCircle and DisableCircle, and read by MoveArrow to choose the
    /// speed.
    /// </summary>
    private bool areArrowsPassingThough;
    /// <summary>
    /// Absolute local x of arrow1 when initialized; either arrow moving past this offset triggers
    /// removal.
    /// </summary>
    private float arrowBoundry;
    private bool circleClicked;

    public virtual void Initialize(TriggerPointControllerInfo info)
    {
        parent = info.triggerParent;

        circle = info.circleChild;
        circleStartSize = info.circleStartSize;
        circleMaxScale = info.circleMaxSize;

        arrow1 = info.arrow1Child;
        arrow2 = info.arrow2Child;

        service = info.unityService;
        arrowSpeed = info.arrowSpeed;
        passThroughSpeed = info.passThroughSpeed;

        SetupCircle(info.circleStartSize, info.componentColor);
        SetupArrow(arrow1, info.arrowStartSize, info.componentColor, info.arrowSpeed, arrow2);
        SetupArrow(arrow2, info.arrowStartSize, info.componentColor, info.arrowSpeed, arrow1);

        arrowBoundry = Mathf.Abs(arrow1.transform.localPosition.x);
    }

    public virtual void UpdateArrows()
    {
        float deltaTime = service.GetDeltaTime();
        MoveArrow(arrow1.gameObject, deltaTime);
        MoveArrow(arrow2.gameObject, deltaTime);
    }

    public virtual void UpdateCircle()
    {
        areArrowsPassingThough = true;

        // The scale peaks at circleMaxScale when the arrows are that far apart. Example with
        // circleMaxScale 2: distance 1.5 gives 1.5, and distance 2.5 gives 2 - 0.5 = 1.5.
        float distance = Vector3.Distance(arrow1.transform.position, arrow2.transform.position);
        float circleScale;
        if(distance > circleMaxScale)
        {
            circleScale = circleMaxScale - (distance - circleMaxScale);
        }
        else
        {
            circleScale = distance;
        }
        circle.transform.localScale = new Vector3(circleScale, circleScale, 1);
    }

    public virtual void DisableCircle()
    {
        areArrowsPassingThough = false;

        // Resetting to the start size means a click after the arrows part gives the lower percent.
        circle.transform.localScale = new Vector3(circleStartSize, circleStartSize, 1);
    }

    /// <summary>
    /// Percent is relative to the maximum scale, so a full-size circle gives 1. A circle not
    /// overlapped by the arrows gives circleStartSize divided by circleMaxScale. Only the first click
    /// on a circle counts.
    /// </summary>
    public virtual void OnCircleClicked()
    {
        if (circleClicked)
        {
            return;
        }
        circleClicked = true;

        // Example: scale 1.5 with circleMaxScale 2 reports 0.75.
        float clickedPercent = circle.transform.localScale.x / circleMaxScale;
        NotifyCircleClickedObservers(clickedPercent);
    }

    public virtual void AddRemovalObserver(ReadyForRemoval observer)
    {
        removalListeners += observer;
    }

    public virtual void AddCircleClickedObservers(CircleClicked observer)
    {
        circleClickedObservers += observer;
    }

    private void MoveArrow(GameObject arrow, float deltaTime)
    {
        float speed;
        if (areArrowsPassingThough)
        {
            speed = passThroughSpeed;
        }
        else
        {
            speed = arrowSpeed;
        }

        // Movement is in world space along the arrow's up vector, while the boundary check below
        // uses the position local to the parent.
        Vector3 translate = arrow.transform.up * speed * deltaTime;
        arrow.transform.position += translate;

        float posX = System.Math.Abs(arrow.transform.localPosition.x);
        // The check runs on every move, so observers are notified in each frame that an arrow
        // stays past the boundary.
        if (posX > arrowBoundry)
        {
            NotifyRemovalObservers();
        }
    }

    private void SetupCircle(float startSize, Color color)
    {
        circle.transform.localScale = new Vector3(startSize, startSize, 1);
        circle.GetComponent<SpriteRenderer>().color = color;

        // Registers this controller so the circle's clicks reach OnCircleClicked.
        circle.controller = this;
    }

    private void SetupArrow(TriggerArrow arrow, float startSize, Color color, float speed, TriggerArrow otherArrow)
    {
        arrow.gameObject.transform.localScale = new Vector3(startSize, startSize, 1);
        arrow.gameObject.GetComponent<SpriteRenderer>().color = color;

        arrow.speed = speed;
        // Each arrow keeps the other's object so its trigger callbacks ignore every collider
        // except its partner.
        arrow.otherArrow = otherArrow.gameObject;
        arrow.controller = this;
    }

    private void NotifyRemovalObservers()
    {
        if(removalListeners != null)
        {
            removalListeners(parent);
        }
    }

    private void NotifyCircleClickedObservers(float percent)
    {
        if(circleClickedObservers != null)
        {
            circleClickedObservers(percent);
        }
    }
}
