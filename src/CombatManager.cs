/*
 * Scene component that owns a CombatController and runs it only between StartGame and EndGame.
 * Awake creates a controller and a service only where Construct supplied none, then initializes
 * the controller from this component's fields. Values passed to Construct therefore reach the
 * controller only if Construct runs before Awake. Damage listener calls are passed straight
 * through to the controller.
 */
using UnityEngine;

public class CombatManager : MonoBehaviour
{
    [SerializeField] private GameObject triggerPointPrefab;
    [SerializeField] private Transform[] spawnPoints;
    [SerializeField] private float spawnDelay;

    [SerializeField] private Color attackColor;
    [SerializeField] private Color defenseColor;

    [SerializeField] private float attackDamage;

    private CombatController controller;
    private UnityService service;

    /// <summary>
    /// Starts true, so no trigger points spawn until StartGame is called.
    /// </summary>
    private bool gameOver = true;

    public void Construct(CombatController combatController, GameObject prefab, Transform[] locations,
                   float delay, Color colorForAttack, Color colorForDefense, float damagePerAttack,
                   UnityService unityService)
    {
        controller = combatController;
        triggerPointPrefab = prefab;
        spawnPoints = locations;
        spawnDelay = delay;
        service = unityService;

        attackColor = colorForAttack;
        defenseColor = colorForDefense;
        attackDamage = damagePerAttack;
    }

    public void Awake()
    {
        if (controller == null)
        {
            controller = new CombatController();
        }
        if (service == null)
        {
            service = new UnityService();
        }

        controller.Initialize(service, triggerPointPrefab, spawnPoints, spawnDelay,
                              attackColor, defenseColor, attackDamage);
    }

    public void Update()
    {
        if (!gameOver)
        {
            controller.Update();
        }
    }

    /// <summary>
    /// Needs a controller, which exists once Awake or Construct has run.
    /// </summary>
    public void AddDamageListener(CombatController.DamageObserver observer)
    {
        controller.AddDamageListener(observer);
    }

    public void RemoveDamageListener(CombatController.DamageObserver observer)
    {
        controller.RemoveDamageListener(observer);
    }

    public void EndGame()
    {
        gameOver = true;
    }

    public void StartGame()
    {
        gameOver = false;
    }
}
