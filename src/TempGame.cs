/*
 * Runs a timed duel between two health sliders. While playing, the player's slider drains at
 * playerDamageRate per second, and each damage report from the combat manager lowers the enemy's
 * slider. Whichever reaches zero first calls EndGame, which stops spawning, destroys every trigger
 * point and shows the result. StartGame resets both sliders and restarts the combat manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempGame : MonoBehaviour
{
    public Slider enemyHealthSlider;
    public Slider playerHealthSlider;
    public float enemyMaxHealth;
    public float playerMaxHealth;
    public float playerDamageRate = 1;

    public CombatManager combatManager;
    public Text gameOverText;

    public Text instructionText;

    bool gameOver = true;

    private void Start()
    {
        enemyHealthSlider.value = enemyMaxHealth;
        combatManager.AddDamageListener(EnemyHit);
        gameOverText.enabled = false;
    }

    private void Update()
    {
        if (!gameOver)
        {
            // Example: playerMaxHealth 30 with a rate of 1 gives the player 30 seconds.
            playerHealthSlider.value -= playerDamageRate * Time.deltaTime;

            if (playerHealthSlider.value <= 0)
            {
                EndGame(false);
            }
        }
    }

    public void EnemyHit(float damageAmount)
    {
        enemyHealthSlider.value -= damageAmount;
        if(enemyHealthSlider.value <= 0)
        {
            EndGame(true);
        }
    }

    public void StartGame()
    {
        playerHealthSlider.value = playerMaxHealth;
        enemyHealthSlider.value = enemyMaxHealth;
        instructionText.enabled = false;
        gameOverText.enabled = false;
        combatManager.StartGame();
        gameOver = false;
    }

    private void EndGame(bool playerWon)
    {
        gameOver = true;
        combatManager.EndGame();

        // Stopping the combat manager only halts spawning, so points already on screen are removed
        // here.
        TriggerPointBehaviour[] triggerPoints = FindObjectsOfType<TriggerPointBehaviour>();
        foreach (TriggerPointBehaviour point in triggerPoints)
        {
            Destroy(point.gameObject);
        }

        if (playerWon)
        {
            gameOverText.text = "You Win!";
        }
        else
        {
            gameOverText.text = "You Lost!";
        }
        gameOverText.text += "\nTap screen to try again.";
        gameOverText.enabled = true;
    }
}
