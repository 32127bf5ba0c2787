/*
 * Keeps a live set of the tagged objects (Ground, Enemy, Player, Bullet) touching this trigger and
 * turns it into one flag per tag, which other scripts such as the spawner, transporter and ufo
 * read. Trigger enter and exit events add and remove objects in four lists. Update then sets each
 * flag true while its list is not empty. A flag therefore changes only on the Update after the
 * trigger event.
 */
using System.Collections.Generic;
using UnityEngine;

public class colliderCheck : MonoBehaviour
{
    /// <summary>
    /// One list per tag holds the distinct objects now inside. An object whose tag matches none of
    /// the four is never stored.
    /// </summary>
    private List<GameObject> grounds = new List<GameObject>();
    private List<GameObject> enemies = new List<GameObject>();
    private List<GameObject> players = new List<GameObject>();
    private List<GameObject> bullets = new List<GameObject>();

    public bool bGround;
    public bool bEnemy;
    public bool bPlayer;
    public bool bBullet;


    private void OnTriggerEnter2D(Collider2D collider)
    {
        // The Contains check keeps each object in a list at most once. A second enter event from
        // the same object is ignored, so a single exit event clears it.
        if (collider.tag == "Ground" && !grounds.Contains(collider.gameObject))
        {
            grounds.Add(collider.gameObject);
        }
        if (collider.tag == "Enemy" && !enemies.Contains(collider.gameObject))
        {
            enemies.Add(collider.gameObject);
        }
        if (collider.tag == "Player" && !players.Contains(collider.gameObject))
        {
            players.Add(collider.gameObject);
        }
        if (collider.tag == "Bullet" && !bullets.Contains(collider.gameObject))
        {
            bullets.Add(collider.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Removing an object only if it is present means a stray exit event, with no matching
        // enter, leaves the list unchanged.
        if (collider.tag == "Ground" && grounds.Contains(collider.gameObject))
        {
            grounds.Remove(collider.gameObject);
        }
        if (collider.tag == "Enemy" && enemies.Contains(collider.gameObject))
        {
            enemies.Remove(collider.gameObject);
        }
        if (collider.tag == "Player" && players.Contains(collider.gameObject))
        {
            players.Remove(collider.gameObject);
        }
        if (collider.tag == "Bullet" && bullets.Contains(collider.gameObject))
        {
            bullets.Remove(collider.gameObject);
        }
    }

    /// <summary>
    /// Each flag follows its list count. For example, with two Ground objects inside, one exit
    /// still leaves a count of 1, so bGround stays true.
    /// </summary>
    private void Update()
    {
        if (grounds.Count > 0) 
        { 
            bGround = true;
        }
        else
        { 
            bGround = false;
        }

        if (enemies.Count > 0)
        {
            bEnemy = true;
        }
        else
        {
            bEnemy = false;
        }

        if (players.Count > 0)
        {
            bPlayer = true;
        }
        else
        {
            bPlayer = false;
        }

        if (bullets.Count > 0)
        {
            bBullet = true;
        }
        else
        {
            bBullet = false;
        }
    }
}
