/*
 * Scales the bar's width in proportion to the enemy's health: Start subscribes to OnHealthChanged
 * and each hit shrinks the bar by its damage, while Reset restores the starting width and text.
 */
using UnityEngine;
using UnityEngine.UI;
public class EnemyHealthBar : MonoBehaviour
{
    public Text text;
    public EnemyController enemy;
    float oneHealth;
    float standartScaleX;
    void Start()
    {
        standartScaleX = transform.localScale.x;
        enemy = GetComponentInParent<EnemyController>();
        // Width per health point: scale 1 and health 20 give 0.05, so a 5-point hit leaves 0.75.
        oneHealth = transform.localScale.x / enemy.health;
        text.text = enemy.health.ToString();
        enemy.OnHealthChanged += OnEnemyHealthChanged;
    }

    private void OnEnemyHealthChanged(object sender, HealthChangeEventArgs e)
    {
        text.text = e.health.ToString();
        transform.localScale = new Vector3(transform.localScale.x - oneHealth * e.damage, transform.localScale.y);
    }
    public void Reset()
    {
        text.text = enemy.standartHealth.ToString();
        transform.localScale = new Vector3(standartScaleX, transform.localScale.y);
    }
}
