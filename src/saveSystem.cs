/*
 * Saves and loads three snapshots of the game manager's state: settings, scores and loadout. Each
 * is written as one BinaryFormatter file in Application.persistentDataPath. Each data class copies
 * its fields from the game manager and the manager singletons in its constructor, flattening lists
 * into parallel arrays of strings and ints. Loading returns null when the file is absent;
 * otherwise it reads through a binder that admits only the expected root type plus string[] and
 * int[], so the data classes must keep to those field types.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Each name array is indexed like its matching manager array. An entry whose item is not
/// selectable is left null, so positions stay aligned with the source list.
/// </summary>
[System.Serializable]
public class LoadoutData
{
    public int selectedWeapon;
    public int selectedActiveItem;
    public int selectedClass;
    public int selectedGloves;
    public int selectedBoots;
    public int selectedEquipment;

    public string[] weaponNames;
    public string[] activeItemNames;
    public string[] classNames;
    public string[] glovesNames;
    public string[] bootsNames;
    public string[] equipmentNames;
    public string[] matsCodes;
    public int[] matsAmounts;

    /// <summary>
    /// Needs the weaponManager, activeItemsManager, startStatsManager and MatsManager instances to
    /// exist, since it reads from all of them.
    /// </summary>
    public LoadoutData(gameManager gManager)
    {
        // The selections are stored as indices into the manager arrays, not as names.
        selectedWeapon = gManager.selectedWeapon;
        selectedActiveItem = gManager.selectedActiveItem;
        selectedClass = gManager.selectedClass;
        selectedGloves = gManager.selectedGloves;
        selectedBoots = gManager.selectedBoots;
        selectedEquipment = gManager.selectedEquipment;


        Weapons[] weapons = weaponManager.instance.weapons;
        int length = weapons.Length;
        weaponNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            // Each of the six item groups below follows this pattern on its own array.
            if (weapons[i].selectable)
            {
                weaponNames[i] = weapons[i].name;
            }
        }

        ActiveItems[] items = activeItemsManager.instance.activeItems;
        length = items.Length;
        activeItemNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            if (items[i].selectable)
            {
                activeItemNames[i] = items[i].name;
            }
        }

        StartStats[] classes = startStatsManager.instance.startClass;
        length = classes.Length;
        classNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            if (classes[i].selectable)
            {
                classNames[i] = classes[i].name;
            }
        }

        StartStats[] gloves = startStatsManager.instance.gloves;
        length = gloves.Length;
        glovesNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            if (gloves[i].selectable)
            {
                glovesNames[i] = gloves[i].name;
            }
        }

        StartStats[] boots = startStatsManager.instance.boots;
        length = boots.Length;
        bootsNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            if (boots[i].selectable)
            {
                bootsNames[i] = boots[i].name;
            }
        }

        StartStats[] equipment = startStatsManager.instance.equipment;
        length = equipment.Length;
        equipmentNames = new string[length];

        for (int i = 0; i < length; i++)
        {
            if (equipment[i].selectable)
            {
                equipmentNames[i] = equipment[i].name;
            }
        }

        List<MatCollected> totalMats = MatsManager.instance.totalMats;
        length = totalMats.Count;
        matsCodes = new string[length];
        matsAmounts = new int[length];

        for (int i = 0; i < length; i++)
        {
            // A material with a zero or negative amount keeps a null code and an amount of 0 at
            // its index, so both arrays keep the length of totalMats.
            if (totalMats[i].amount > 0)
            {
                matsCodes[i] = totalMats[i].code;
                matsAmounts[i] = totalMats[i].amount;
            }
        }
    }
}

[System.Serializable]
public class SettingsData
{
    public float musicVolume;
    public float soundVolume;
    public float FOV;
    public int UIColor;
    public int Screen;
    public int AimMode;
    public int JumpMode;

    /// <summary>
    /// Copies the seven setting values from the game manager as they are.
    /// </summary>
    public SettingsData(gameManager gManager)
    {
        musicVolume = gManager.musicVolume;
        soundVolume = gManager.soundVolume;
        FOV = gManager.FOV;
        UIColor = gManager.UIColor;
        Screen = gManager.Screen;
        AimMode = gManager.AimMode;
        JumpMode = gManager.JumpMode;
    }
}

[System.Serializable]
public class ScoresData
{
    public string gameVersion;
    public int totalScore;
    public int extractedScore;
    public int shotsFired;
    public int enemiesKilled;

    public string[] highScoreNames;
    public int[] highScoreScores;

    public int graveDepth;
    public int graveScore;

    public ScoresData(gameManager gManager)
    {
        // The version is stored with the scores, so a loaded file carries the version that wrote
        // it.
        gameVersion = gManager.gameVersion;
        totalScore = gManager.totalScore;
        extractedScore = gManager.extractedScore;
        shotsFired = gManager.shotsFired;
        enemiesKilled = gManager.enemiesKilled;

        // High scores are split into name and score arrays of equal length, because the binder
        // would refuse the list's element type on load.
        int length = gManager.highScores.Count;
        highScoreNames = new string[length];
        highScoreScores = new int[length];

        for (int i = 0; i < length; i++)
        {
            highScoreNames[i] = gManager.highScores[i].name;
            highScoreScores[i] = gManager.highScores[i].score;
        }

        graveDepth = gManager.graveDepth;
        graveScore = gManager.graveScore;
    }
}

public static class SaveSystem
{
    //Only lets the expected save data types be read back from a file
    private sealed class SaveDataBinder : SerializationBinder
    {
        private readonly System.Type allowedType;

        public SaveDataBinder(System.Type allowedType)
        {
            // Each binder serves one load call and admits only the type given here as the root.
            this.allowedType = allowedType;
        }

        /// <summary>
        /// BinaryFormatter asks the binder to resolve the type names it meets in the stream.
        /// Returning a type lets that object be built, while throwing stops the whole load.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == allowedType.FullName)
            {
                return allowedType;
            }
            if (typeName == typeof(string[]).FullName)
            {
                return typeof(string[]);
            }
            if (typeName == typeof(int[]).FullName)
            {
                return typeof(int[]);
            }
            // The Load methods do not catch this exception, so a file holding any other type
            // reaches their caller as a SerializationException.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    public static void SaveSettings(gameManager gManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/settings.hsp";
        // FileMode.Create truncates an existing file, so each save replaces the previous snapshot
        // entirely.
        FileStream stream = new FileStream(path, FileMode.Create);

        SettingsData data = new SettingsData(gManager);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static SettingsData LoadSettings()
    {
        string path = Application.persistentDataPath + "/settings.hsp";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder is set only on the reading side.
            formatter.Binder = new SaveDataBinder(typeof(SettingsData));
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The file's root object is cast with as, so a root of another admitted type, such as
            // an array, yields null rather than an exception.
            SettingsData data = formatter.Deserialize(stream) as SettingsData;
            stream.Close();

            return data;
        }
        else
        {
            Debug.Log("Save file not found in " + path);
            // Callers must handle null, which they get for example on the first launch before
            // anything has been saved.
            return null;
        }

    }

    public static void SaveScores(gameManager gManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/scores.hsp";
        FileStream stream = new FileStream(path, FileMode.Create);

        ScoresData data = new ScoresData(gManager);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static ScoresData LoadScores()
    {
        string path = Application.persistentDataPath + "/scores.hsp";

        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder(typeof(ScoresData));
            using FileStream stream = new FileStream(path, FileMode.Open);

            ScoresData data = formatter.Deserialize(stream) as ScoresData;
            stream.Close();

            return data;
        }
        else
        {
            Debug.Log("Save file not found in " + path);
            return null;
        }
    }

    public static void SaveLoadout(gameManager gManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/loadout.hsp";
        FileStream stream = new FileStream(path, FileMode.Create);

        // Built at save time, so the loadout reflects the managers' current selectable flags and
        // material totals.
        LoadoutData data = new LoadoutData(gManager);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static LoadoutData LoadLoadout()
    {
        string path = Application.persistentDataPath + "/loadout.hsp";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder(typeof(LoadoutData));
            using FileStream stream = new FileStream(path, FileMode.Open);

            // As with the other loads, null here means either no saved loadout or a root of
            // another admitted type.
            LoadoutData data = formatter.Deserialize(stream) as LoadoutData;
            stream.Close();

            return data;
        }
        else
        {
            Debug.Log("Save file not found in " + path);
            return null;
        }

    }
}
