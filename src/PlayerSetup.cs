/*
 * Lets the player spread a point pool over power, speed and health with plus and minus buttons;
 * SaveStats then hands the values to PlayerStats, hides the allocation UI and enables movement.
 * After that, the direction methods steer the player at baseMoveSpeed plus speed, TakeDamage
 * lowers health, and Attack deals power as damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSetup : MonoBehaviour
{
    /// <summary>
    /// While points are being allocated, totalPoints plus the three stats stays at its starting
    /// sum, 10 by default, because each add moves one point out of the pool and each remove moves
    /// one back.
    /// </summary>
    public int totalPoints = 10;
    public int power = 0;
    public int speed = 0;
    public int health = 0;

    public float baseMoveSpeed = 5;
    private float currentMoveSpeed;

    public Text pointsText;
    public Button saveButton;
    public Button powerButton;
    public Button speedButton;
    public Button healthButton;
    public Button powerMinusButton;
    public Button speedMinusButton;
    public Button healthMinusButton;
    public GameObject backgroundImage;
    public Text powerText;
    public Text speedText;
    public Text healthText;

    /// <summary>
    /// Set only by SaveStats; until then Update neither moves nor animates.
    /// </summary>
    private bool canMove = false;
    private Vector2 dir;
    private Animator animator;

    public HealthBarUI healthBarUI;

    public GameObject meleeAttackPrefab;
    public float attackRange = 1f;
    /// <summary>
    /// Last nonzero movement direction, kept while standing still so Attack still has a direction.
    /// </summary>
    private Vector2 lastDirection = Vector2.right;

    void Start()
    {
        UpdatePointsText();
        UpdateStatsText();
        saveButton.onClick.AddListener(SaveStats);
        // Each lambda passes the field by reference, so one AddPoint or RemovePoint serves all
        // three stats.
        powerButton.onClick.AddListener(() => AddPoint(ref power));
        speedButton.onClick.AddListener(() => AddPoint(ref speed));
        healthButton.onClick.AddListener(() => AddPoint(ref health));
        powerMinusButton.onClick.AddListener(() => RemovePoint(ref power));
        speedMinusButton.onClick.AddListener(() => RemovePoint(ref speed));
        healthMinusButton.onClick.AddListener(() => RemovePoint(ref health));
        backgroundImage.SetActive(true);
        currentMoveSpeed = baseMoveSpeed + speed;

        animator = GetComponent<Animator>();
        // With health still 0 here, the bar starts with a maximum of 0 until points go into
        // health.
        healthBarUI.SetMaxHealth(health);
    }

    void Update()
    {
        if (canMove)
        {
            // The direction methods set only unit vectors or zero, so normalizing changes neither.
            dir.Normalize();
            transform.Translate(dir * currentMoveSpeed * Time.deltaTime);

            if (dir != Vector2.zero)
            {
                lastDirection = dir;
            }

            animator.SetBool("IsRunningLeft", dir.x < 0);
            animator.SetBool("IsRunningRight", dir.x > 0);
            animator.SetBool("IsRunningUp", dir.y > 0);
            animator.SetBool("IsRunningDown", dir.y < 0);

            if (dir.x < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (dir.x > 0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    void AddPoint(ref int stat)
    {
        if (totalPoints > 0)
        {
            stat++;
            totalPoints--;
            UpdatePointsText();
            UpdateStatsText();
            // Recomputed on every change because the ref may be speed: base 5 with three points in
            // speed gives 8.
            currentMoveSpeed = baseMoveSpeed + speed;
            Debug.Log("Speed: " + speed);

            // This compares values, so it is true whenever the changed stat now equals health,
            // including when health itself changed; the bar then gets health as both maximum and
            // value.
            if (stat == health)
            {
                healthBarUI.SetMaxHealth(health);
                healthBarUI.SetHealth(health);
            }
        }
    }

    void RemovePoint(ref int stat)
    {
        // A stat never drops below 0, so the pool can grow back only to its starting size.
        if (stat > 0)
        {
            stat--;
            totalPoints++;
            UpdatePointsText();
            UpdateStatsText();
            currentMoveSpeed = baseMoveSpeed + speed;
            Debug.Log("Speed: " + speed);

            if (stat == health)
            {
                healthBarUI.SetMaxHealth(health);
                healthBarUI.SetHealth(health);
            }
        }
    }

    void UpdatePointsText()
    {
        pointsText.text = "Points: " + totalPoints;
    }

    void UpdateStatsText()
    {
        powerText.text = "Power: " + power;
        speedText.text = "Speed: " + speed;
        healthText.text = "Health: " + health;
    }

    void SaveStats()
    {
        // PlayerStats.Instance must be set by the time the save button is pressed, since SetStats
        // is called on it directly.
        PlayerStats.Instance.SetStats(power, speed, health);
        pointsText.gameObject.SetActive(false);
        saveButton.gameObject.SetActive(false);
        powerButton.gameObject.SetActive(false);
        speedButton.gameObject.SetActive(false);
        healthButton.gameObject.SetActive(false);
        powerMinusButton.gameObject.SetActive(false);
        speedMinusButton.gameObject.SetActive(false);
        healthMinusButton.gameObject.SetActive(false);
        powerText.gameObject.SetActive(false);
        speedText.gameObject.SetActive(false);
        healthText.gameObject.SetActive(false);
        backgroundImage.SetActive(false);
        canMove = true;
    }

    public void MoveUp()
    {
        // Each direction method replaces dir outright, so only one axis is active at a time.
        dir = Vector2.up;
    }

    public void MoveDown()
    {
        dir = Vector2.down;
    }

    public void MoveLeft()
    {
        dir = Vector2.left;
    }

    public void MoveRight()
    {
        dir = Vector2.right;
    }

    public void StopMovement()
    {
        dir = Vector2.zero;
    }

    public void TakeDamage(int damage)
    {
        // With 2 health, 3 damage leaves -1, which still takes the <= 0 branch.
        health -= damage;
        healthBarUI.SetHealth(health);
        if (health <= 0)
        {
            // When no FinishLine is found, the lose call is skipped and play continues.
            FinishLine finishLine = FindObjectOfType<FinishLine>();
            if (finishLine != null)
            {
                finishLine.TriggerEnemyFinish();
            }
        }
    }

    public void Attack()
    {
        // At (0, 0) facing up with attackRange 1, the hitbox spawns at (0, 1).
        Vector3 meleePosition = transform.position + (Vector3)lastDirection * attackRange;
        MeleeAttack meleeAttack = Instantiate(meleeAttackPrefab, meleePosition, Quaternion.identity).GetComponent<MeleeAttack>();
        if (meleeAttack != null)
        {
            // The hitbox deals the player's power, so with 0 power it does no damage.
            meleeAttack.damage = power;
        }

        // Only the first collider along the ray, within the same range as the hitbox, is checked
        // for a Rock.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, lastDirection, attackRange);
        if (hit.collider != null)
        {
            Rock rock = hit.collider.GetComponent<Rock>();
            if (rock != null)
            {
                rock.TakeDamage(power);
                // The ray has dealt the blow, so the hitbox deals none and the rock is not hit twice.
                if (meleeAttack != null)
                {
                    meleeAttack.damage = 0;
                }
            }
        }
    }
}
