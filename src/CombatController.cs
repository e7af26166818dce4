/*
 * Spawns attack trigger points one at a time and turns clicks on them into damage. In Update, a
 * two-state loop puts a new instance of the prefab at a random spawn point and switches to
 * waiting. Once attackDelay seconds of frame time have built up, it switches back, so the next
 * Update spawns again. Each point reports clicks to TriggerClicked, which scales the percent by
 * attackDamage for the damage listeners, and hands itself to RemoveTrigger to be destroyed.
 * Initialize must run before Update.
 */
using UnityEngine;

public class CombatController
{
    public enum ControllerState { ReadyToSpawn, WaitingToSpawn }
    public delegate void DamageObserver(float percent);

    private DamageObserver damageObservers;

    private UnityService service;
    private Transform[] spawnPoints;
    private GameObject triggerPointPrefab;
    private ControllerState state;

    private float attackDelay;
    private float attackTimer;
    private Color attackColor;
    private Color defenseColor;

    private float attackDamage;

    public virtual void Initialize(UnityService unityService, GameObject prefab, Transform[] locations,
                                   float delayBetweenAttacks, Color colorForAttack, Color colorForDefense,
                                   float damageForAttack)
    {
        service = unityService;
        triggerPointPrefab = prefab;
        spawnPoints = locations;
        state = ControllerState.ReadyToSpawn;

        attackDelay = delayBetweenAttacks;
        attackColor = colorForAttack;
        defenseColor = colorForDefense;
        attackDamage = damageForAttack;
    }

    public virtual void SetState(ControllerState newState)
    {
        state = newState;
    }

    public virtual void Update()
    {
        if (state == ControllerState.ReadyToSpawn)
        {
            // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
            // Length - 1, and spawnPoints needs at least one entry.
            int randomIndex = service.GetNextRandomInt(spawnPoints.Length);
            GameObject triggerPoint = service.CreateInstance(triggerPointPrefab);
            triggerPoint.transform.position = spawnPoints[randomIndex].position;
            triggerPoint.transform.rotation = spawnPoints[randomIndex].rotation;

            TriggerPointBehaviour triggerBehaviour = triggerPoint.GetComponent<TriggerPointBehaviour>();
            triggerBehaviour.color = attackColor;
            triggerBehaviour.Initialize();
            // Observers are added after Initialize because the behaviour creates its controller
            // there when none was supplied.
            triggerBehaviour.AddRemovalObserver(RemoveTrigger);
            triggerBehaviour.AddCircleClickedObserver(TriggerClicked);

            attackTimer = 0;
            state = ControllerState.WaitingToSpawn;
        }
        else
        {
            // Example: with attackDelay 2 and 0.5 s frames, the timer reaches 2 on the fourth
            // waiting frame and the fifth frame spawns.
            attackTimer += service.GetDeltaTime();
            if (attackTimer >= attackDelay)
            {
                state = ControllerState.ReadyToSpawn;
            }
        }
    }

    public void RemoveTrigger(GameObject trigger)
    {
        Object.Destroy(trigger);
    }

    public void TriggerClicked(float percent)
    {
        if(damageObservers != null)
        {
            // Example: a click percent of 0.75 with attackDamage 10 reports 7.5 damage.
            damageObservers(percent * attackDamage);
        }
    }

    public void AddDamageListener(DamageObserver observer)
    {
        damageObservers += observer;
    }

    public void RemoveDamageListener(DamageObserver observer)
    {
        damageObservers -= observer;
    }
}
