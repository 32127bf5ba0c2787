/*
 * Damages objects inside a beam trigger in ticks. OnTriggerStay2D collects opposing objects on
 * each physics step. Once the timer passes 0.05 s, Update damages each collected object once by
 * damage / 20 and empties the lists. An object is hit on the next tick only if it is still in the
 * trigger, which limits damage to about damage per second, e.g. 10 per second or a little less at
 * the default.
 */
using System.Collections.Generic;
using UnityEngine;

public class laserDamage : MonoBehaviour
{
    public float damage = 10f;
    public string shooterTag = "Enemy";

    private float timer;

    private List<GameObject> player = new List<GameObject>();
    private List<GameObject> enemy = new List<GameObject>();

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (shooterTag == "Player" && collider.tag == "Enemy")
        {
            if (!enemy.Contains(collider.gameObject))
                enemy.Add(collider.gameObject);
        }
        // For enemy beams, rockets are treated like the player and are collected in the same list.
        if ((shooterTag == "Enemy" && collider.tag == "Player") || (shooterTag == "Enemy" && collider.tag == "Rocket"))
        {
            if (!player.Contains(collider.gameObject))
                player.Add(collider.gameObject);
        }
    }

    /// <summary>
    /// Fresh lists on enabling keep objects left over from the previous activation of the beam from
    /// being damaged.
    /// </summary>
    private void OnEnable()
    {
        player = new List<GameObject>();
        enemy = new List<GameObject>();
    }
    private void Update()
    {
        // Ticks fire on the first frame past 0.05 s, so their spacing depends on the frame rate
        // and can be longer.
        if (timer > 0.05f)
        {
            if (player.Count > 0)
            {
                for (int i = player.Count - 1; i >= 0; i--)
                {
                    // The check skips entries whose objects have been destroyed since they were
                    // collected.
                    if (player[i])
                    {
                        if (player[i].GetComponent<playerHP>())
                            player[i].GetComponent<playerHP>().setHP(-1 * (damage / 20), false);
                        if (player[i].GetComponent<rocketHP>())
                            player[i].GetComponent<rocketHP>().damageEnemy(damage / 20);
                        // The loop runs backwards, so removing an entry skips none.
                        player.Remove(player[i]);
                    }
                }
            }
            if (enemy.Count > 0)
            {
                for (int i = enemy.Count - 1; i >= 0; i--)
                {
                    if (enemy[i])
                    {
                        if (enemy[i].GetComponent<enemyHP>())
                            enemy[i].GetComponent<enemyHP>().damageEnemy(damage / 20);
                        if (enemy[i].GetComponent<rocketHP>())
                            enemy[i].GetComponent<rocketHP>().damageEnemy(damage / 20);
                        enemy.Remove(enemy[i]);
                    }
                }
            }
            // The timer resets to 0 instead of carrying over the excess, so time past 0.05 s is
            // lost each tick.
            timer = 0;
        }
        timer += Time.deltaTime;
    }
}
