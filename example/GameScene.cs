using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity engine's part: builds the game's scene, sends Awake and Start, runs frames with their
/// physics step, and passes on taps and clicks.
/// </summary>
public class GameScene
{
    public const float FrameTime = 1 / 50f;

    /// <summary>
    /// Two colliders overlap while their objects are closer than this.
    /// </summary>
    public const float ArrowReach = 4;

    public readonly TempGame game;
    public float time;

    private HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

    /// <summary>
    /// Replaces the last scene, as loading a scene does. A given service goes to the CombatManager.
    /// </summary>
    public GameScene(UnityService service = null)
    {
        foreach (GameObject old in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            UnityEngine.Object.Destroy(old);
        }

        Transform[] spawnPoints = { SpawnPoint(-4, 2, 0), SpawnPoint(4, 2, 90), SpawnPoint(0, -3, 45) };
        CombatManager combatManager = new GameObject("CombatManager").AddComponent<CombatManager>();
        combatManager.Construct(null, TriggerPointPrefab(), spawnPoints, 2, new Color(1, 0, 0),
                                new Color(0, 0, 1), 20, service);

        game = new GameObject("TempGame").AddComponent<TempGame>();
        game.combatManager = combatManager;
        game.enemyHealthSlider = HealthSlider("EnemyHealth");
        game.playerHealthSlider = HealthSlider("PlayerHealth");
        game.enemyMaxHealth = 100;
        game.playerMaxHealth = 100;
        game.playerDamageRate = 4;
        game.gameOverText = new GameObject("GameOverText").AddComponent<Text>();
        game.instructionText = new GameObject("InstructionText").AddComponent<Text>();
        game.instructionText.text = "Tap screen to start.";

        SendToAll("Awake");
        SendToAll("Start");
    }

    /// <summary>
    /// The scene's full-screen button.
    /// </summary>
    public void Tap()
    {
        game.StartGame();
    }

    /// <summary>
    /// The mouse down on the circle of the oldest trigger point on screen, if there is one.
    /// </summary>
    public void Click()
    {
        TriggerCircle[] circles = UnityEngine.Object.FindObjectsOfType<TriggerCircle>();
        if (circles.Length > 0)
        {
            circles[0].gameObject.SendMessage("OnMouseDown");
        }
    }

    public void Wait(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
        {
            Time.deltaTime = FrameTime;
            time += FrameTime;
            SendToAll("Update");
            PhysicsStep();
        }
    }

    /// <summary>
    /// Each overlapping pair of colliders gets OnTriggerStay2D, each with the other's collider; a pair
    /// that overlapped and has parted gets OnTriggerExit2D once.
    /// </summary>
    private void PhysicsStep()
    {
        Collider2D[] colliders = UnityEngine.Object.FindObjectsOfType<Collider2D>();
        HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i];
                Collider2D b = colliders[j];
                string message = null;
                if (Vector3.Distance(a.transform.position, b.transform.position) < ArrowReach)
                {
                    touching.Add((a, b));
                    message = "OnTriggerStay2D";
                }
                else if (overlaps.Contains((a, b)))
                {
                    message = "OnTriggerExit2D";
                }
                if (message != null)
                {
                    a.gameObject.SendMessage(message, b);
                    b.gameObject.SendMessage(message, a);
                }
            }
        }
        overlaps = touching;
    }

    /// <summary>
    /// Sends to a snapshot of the live objects: what it creates or destroys is seen next time.
    /// </summary>
    private static void SendToAll(string message)
    {
        foreach (GameObject live in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            live.SendMessage(message);
        }
    }

    private static Transform SpawnPoint(float x, float y, float angle)
    {
        Transform spawnPoint = new GameObject("SpawnPoint").transform;
        spawnPoint.position = new Vector3(x, y, 0);
        spawnPoint.rotation = Quaternion.Euler(0, 0, angle);
        return spawnPoint;
    }

    private static Slider HealthSlider(string name)
    {
        Slider slider = new GameObject(name).AddComponent<Slider>();
        slider.maxValue = 100;
        slider.value = 100;
        return slider;
    }

    /// <summary>
    /// An asset, kept inactive: a circle between two arrows at local x -3 and +3 whose up axes face
    /// each other.
    /// </summary>
    private static GameObject TriggerPointPrefab()
    {
        GameObject prefab = new GameObject("TriggerPoint");
        prefab.SetActive(false);
        TriggerPointControllerInfo info = new TriggerPointControllerInfo();
        info.circleChild = Child(prefab, "Circle", 0, 0).AddComponent<TriggerCircle>();
        info.arrow1Child = Arrow(prefab, "Arrow1", -3, -90);
        info.arrow2Child = Arrow(prefab, "Arrow2", 3, 90);
        info.circleStartSize = 0.5f;
        info.circleMaxSize = 2;
        info.arrowStartSize = 0.5f;
        info.componentColor = new Color(1, 1, 1);
        info.arrowSpeed = 2;
        info.passThroughSpeed = 1;
        prefab.AddComponent<TriggerPointBehaviour>().Construct(null, info);
        return prefab;
    }

    private static TriggerArrow Arrow(GameObject prefab, string name, float x, float angle)
    {
        GameObject arrow = Child(prefab, name, x, angle);
        arrow.AddComponent<Collider2D>();
        return arrow.AddComponent<TriggerArrow>();
    }

    private static GameObject Child(GameObject prefab, string name, float x, float angle)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(prefab.transform, false);
        child.transform.localPosition = new Vector3(x, 0, 0);
        child.transform.localRotation = Quaternion.Euler(0, 0, angle);
        child.AddComponent<SpriteRenderer>();
        return child;
    }
}
