/*
 * Serializable record pairing a player name with an integer score.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Highscores
{
    public string name;
    public int score;
}
