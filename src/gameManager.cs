/*
 * Shared asset holding run state, settings, score totals and loadout; scene components read and
 * set its flags, such as paused, looting and won, directly. Save methods hand the whole object to
 * SaveSystem. Load methods copy fields from the returned data and change nothing when it returns
 * null. LoadLoadout first marks every saved weapon, active item, class, gloves, boots and
 * equipment name as selectable on their managers, then restores the selected indexes, then
 * replaces the material totals and hands them to the materials manager. toggleLootUI shows or
 * hides the loot UI and loads its content only when showing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Game Manager")]
public class gameManager : ScriptableObject
{
    public int score = 0;
    public int totalScore = 0;
    public int extractedScore = 0;
    public int shotsFired = 0;
    public int enemiesKilled = 0;
    /// <summary>
    /// Opening loot sets isPaused and isLooting together, and closing the loot UI clears both.
    /// </summary>
    public bool isPaused = false;
    public bool isGameOver = false;
    public bool isGameWon = false;
    public bool isLooting = false;
    public bool isLoading = false;
    public float musicVolume;
    public float soundVolume;
    public bool lockPlayerControls = false;
    public float FOV;
    public int UIColor = 0;
    public int Screen;
    public int AimMode;
    public int JumpMode = 0;
    public Color yellow;
    public Color green;
    public string gameVersion;
    public bool controllerConnected;
    /// <summary>
    /// Starts with ten slots. LoadScores writes names and scores into the existing entries by index
    /// rather than adding new ones.
    /// </summary>
    public List<Highscores> highScores = new List<Highscores>(new Highscores[10]);
    /// <summary>
    /// Only LoadLoadout replaces this list, and it then hands the same list reference to
    /// MatsManager, so later changes through either side affect both.
    /// </summary>
    private List<MatCollected> totalMats = new List<MatCollected>();
    /// <summary>
    /// Other components append messages here, such as the extraction point's start message.
    /// </summary>
    public List<string> tooltips = new List<string>();

    public int selectedWeapon;
    public int selectedActiveItem;
    public int selectedClass;
    public int selectedGloves;
    public int selectedBoots;
    public int selectedEquipment;

    public int levelDepth;
    /// <summary>
    /// Position snapshot read by playerDistance. Gates and traps use that distance to scale sound
    /// volume.
    /// </summary>
    public Vector3 playerPos;
    public float playerHP;

    public GameObject lootUI;

    public string[] weatherThemes;
    public int gameWeather = 0;

    /// <summary>
    /// A grave is shown only on the level whose depth matches graveDepth. Collecting it adds
    /// graveScore to score and zeroes both fields.
    /// </summary>
    public int graveDepth;
    public int graveScore;

    public float playerDistance(Vector3 objectPos)
    {
        // The distance is measured from the stored position, so it is only as current as whatever
        // last wrote playerPos.
        return Vector3.Distance(playerPos, objectPos);
    }

    public void toggleLootUI(bool active)
    {
        lootUI.SetActive(active);
        // Content is loaded only when showing; hiding just deactivates the object.
        if (active)
        {
            lootUI.GetComponent<lootUI>().loadLoot();
        }
    }

    ////settings

    public void SaveSettings()
    {
        SaveSystem.SaveSettings(this);
    }

    public void LoadSettings()
    {
        SettingsData data = SaveSystem.LoadSettings();
        if (data != null)
        {
            musicVolume = data.musicVolume;
            soundVolume = data.soundVolume;
            FOV = data.FOV;
            UIColor = data.UIColor;
            Screen = data.Screen;
            AimMode = data.AimMode;
            JumpMode = data.JumpMode;
        }
    }

    ////scores

    public void SaveScores()
    {
        SaveSystem.SaveScores(this);
    }

    public void LoadScores()
    {
        ScoresData data = SaveSystem.LoadScores();
        if (data != null)
        {
            totalScore = data.totalScore;
            extractedScore = data.extractedScore;
            shotsFired = data.shotsFired;
            enemiesKilled = data.enemiesKilled;
            // Copies as many entries as the saved score array holds, reading names from the same
            // index.
            for (int i = 0; i < data.highScoreScores.Length; i++)
            {
                highScores[i].name = data.highScoreNames[i];
                highScores[i].score = data.highScoreScores[i];
            }
            graveDepth = data.graveDepth;
            graveScore = data.graveScore;
        }
    }

    ////loadout

    public void SaveLoadout()
    {
        SaveSystem.SaveLoadout(this);
    }

    /// <summary>
    /// A saved selection is applied only if that slot exists and is selectable once the saved
    /// unlocks are restored. An index past the array end throws rather than being skipped.
    /// </summary>
    public void LoadLoadout()
    {
        LoadoutData data = SaveSystem.LoadLoadout();
        if (data != null)
        {
            if (data.weaponNames.Length > 0)
            {
                for (var i = 0; i < data.weaponNames.Length; i++)
                {
                    // Matches by name, so a saved name with no matching entry is skipped. This
                    // method only sets entries selectable and never clears them.
                    Weapons findWeapon = System.Array.Find<Weapons>(weaponManager.instance.weapons, weapon => weapon.name == data.weaponNames[i]);
                    if (findWeapon != null)
                    {
                        findWeapon.selectable = true;
                    }
                }
            }
            if (data.activeItemNames.Length > 0)
            {
                for (var i = 0; i < data.activeItemNames.Length; i++)
                {
                    ActiveItems findActiveItem = System.Array.Find<ActiveItems>(activeItemsManager.instance.activeItems, activeItem => activeItem.name == data.activeItemNames[i]);
                    if (findActiveItem != null)
                    {
                        findActiveItem.selectable = true;
                    }
                }
            }
            if (data.classNames.Length > 0)
            {
                for (var i = 0; i < data.classNames.Length; i++)
                {
                    StartStats findStartClass = System.Array.Find<StartStats>(startStatsManager.instance.startClass, startClass => startClass.name == data.classNames[i]);
                    if (findStartClass != null)
                    {
                        findStartClass.selectable = true;
                    }
                }
            }
            if (data.glovesNames.Length > 0)
            {
                for (var i = 0; i < data.glovesNames.Length; i++)
                {
                    StartStats findGloves = System.Array.Find<StartStats>(startStatsManager.instance.gloves, gloves => gloves.name == data.glovesNames[i]);
                    if (findGloves != null)
                    {
                        findGloves.selectable = true;
                    }
                }
            }
            if (data.bootsNames.Length > 0)
            {
                for (var i = 0; i < data.bootsNames.Length; i++)
                {
                    StartStats findBoots = System.Array.Find<StartStats>(startStatsManager.instance.boots, boots => boots.name == data.bootsNames[i]);
                    if (findBoots != null)
                    {
                        findBoots.selectable = true;
                    }
                }
            }
            if (data.equipmentNames.Length > 0)
            {
                for (var i = 0; i < data.equipmentNames.Length; i++)
                {
                    StartStats findEquipment = System.Array.Find<StartStats>(startStatsManager.instance.equipment, equipment => equipment.name == data.equipmentNames[i]);
                    if (findEquipment != null)
                    {
                        findEquipment.selectable = true;
                    }
                }
            }

            // When the test fails, the field keeps whatever value it already had rather than
            // falling back to zero.
            if (weaponManager.instance.weapons[data.selectedWeapon] != null && weaponManager.instance.weapons[data.selectedWeapon].selectable == true)
            {
                selectedWeapon = data.selectedWeapon;
            }
            if (activeItemsManager.instance.activeItems[data.selectedActiveItem] != null && activeItemsManager.instance.activeItems[data.selectedActiveItem].selectable == true)
            {
                selectedActiveItem = data.selectedActiveItem;
            }
            if (startStatsManager.instance.startClass[data.selectedClass] != null && startStatsManager.instance.startClass[data.selectedClass].selectable == true)
            {
                selectedClass = data.selectedClass;
            }
            if (startStatsManager.instance.gloves[data.selectedGloves] != null && startStatsManager.instance.gloves[data.selectedGloves].selectable == true)
            {
                selectedGloves = data.selectedGloves;
            }
            if (startStatsManager.instance.boots[data.selectedBoots] != null && startStatsManager.instance.boots[data.selectedBoots].selectable == true)
            {
                selectedBoots = data.selectedBoots;
            }
            if (startStatsManager.instance.equipment[data.selectedEquipment] != null && startStatsManager.instance.equipment[data.selectedEquipment].selectable == true)
            {
                selectedEquipment = data.selectedEquipment;
            }
            // Material totals are replaced only when both arrays are non-empty. Codes and amounts
            // pair up by index: codes [a, b] with amounts [3, 5] give two entries.
            if (data.matsCodes.Length > 0 && data.matsAmounts.Length > 0)
            {
                // A fresh list is built rather than cleared, so a list MatsManager held before is
                // not emptied.
                totalMats = new List<MatCollected>();
                for (var i = 0; i < data.matsCodes.Length; i++)
                {
                    MatCollected matCollected = new MatCollected();
                    matCollected.code = data.matsCodes[i];
                    matCollected.amount = data.matsAmounts[i];
                    totalMats.Add(matCollected);
                }
                MatsManager.instance.totalMats = totalMats;
            }
        }
    }
}
