/*
 * Keeps lists of the tagged objects currently inside this trigger so an explosion can damage them.
 * Rockets go into the players list together with the player, so they take hits from enemy
 * explosions.
 */
using System.Collections.Generic;
using UnityEngine;

public class explosionRadius : MonoBehaviour
{
    public List<GameObject> enemies;
    public List<GameObject> players;

    /// <summary>
    /// The Contains checks stop an object from being listed twice when more than one of its
    /// colliders enters.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Enemy" && !enemies.Contains(collider.gameObject))
            enemies.Add(collider.gameObject);
        if (collider.tag == "Player" && !players.Contains(collider.gameObject))
            players.Add(collider.gameObject);
        if (collider.tag == "Rocket" && !players.Contains(collider.gameObject))
            players.Add(collider.gameObject);
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Enemy" && enemies.Contains(collider.gameObject))
            enemies.Remove(collider.gameObject);
        if (collider.tag == "Player" && players.Contains(collider.gameObject))
            players.Remove(collider.gameObject);
        if (collider.tag == "Rocket" && players.Contains(collider.gameObject))
            players.Remove(collider.gameObject);
    }
}
