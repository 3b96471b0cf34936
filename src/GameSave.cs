/*
 * Saves and loads player progress as a flat int array in "game.sav" under persistentDataPath: a
 * count, then each value as a 4-byte integer. PlayerData copies GlobalControl into 36 fixed slots
 * for saving. LoadGame returns the file's values, or defaults in the same layout when no file
 * exists, and in that case also writes the default tank paint and decal to PlayerPrefs.
 */
using UnityEngine;
using System.IO;
using GooglePlayGames;

public static class GameSave {

	public static void SaveGame()
    {
        // File.Create replaces any existing save.
        FileStream file = File.Create(Application.persistentDataPath + "/game.sav");
        PlayerData data = new PlayerData();
        BinaryWriter writer = new BinaryWriter(file);
        // The count prefix lets LoadGame size its array; 36 stats make a file of 4 + 36 × 4 = 148
        // bytes.
        writer.Write(data.stats.Length);
        foreach (int stat in data.stats)
        {
            writer.Write(stat);
        }
        // Closing the writer flushes it and closes the file stream as well.
        writer.Close();
    }

    //loaddata
    public static int[] LoadGame()
    {
        if (File.Exists(Application.persistentDataPath + "/game.sav"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/game.sav", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            // The count comes first; a file shorter than it promises makes ReadInt32 throw
            // EndOfStreamException.
            int count = reader.ReadInt32();
            int[] stats = new int[count];
            for (int i = 0; i < count; i++)
            {
                stats[i] = reader.ReadInt32();
            }
            reader.Close();

            return stats;
        }
        else
        {
            // PlayerPrefs defaults are written only when no save file exists.
            PlayerPrefs.SetString("TankColor", "00-Grey-Tank");
            PlayerPrefs.SetString("TankDecal", "00-Decal-Transparent");

            // Defaults follow the PlayerData slot order: HP 200 in slot 1, level and world 1 in
            // slots 2 and 3, shootTime 50 in slot 4, and gold 15 in slot 35.
            int[] stats = new int[36];
            stats[0] = 0;
            stats[1] = 200;
            stats[2] = 1;
            stats[3] = 1;
            stats[4] = 50;
            stats[5] = 0;
            stats[6] = 0;
            stats[7] = 0;
            stats[8] = 0;
            stats[9] = 0;
            stats[10] = 0;
            stats[11] = 0;
            stats[12] = 0;
            stats[13] = 0;
            stats[14] = 0;
            stats[15] = 0;
            stats[16] = 0;
            stats[17] = 0;
            stats[18] = 0;
            stats[19] = 0;
            stats[20] = 0;
            stats[21] = 0;
            stats[22] = 0;
            stats[23] = 0;
            stats[24] = 0;
            stats[25] = 0;
            stats[26] = 0;
            stats[27] = 0;
            stats[28] = 0;
            stats[29] = 0;
            stats[30] = 0;
            stats[31] = 0;
            stats[32] = 0;
            stats[33] = 0;
            stats[34] = 0;
            stats[35] = 15;
            return stats;
        }
    }
}

/// <summary>
/// One snapshot of GlobalControl in the fixed slot order that LoadGame's default array also uses;
/// changing the order or count changes the file format.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int[] stats;

    public PlayerData()
    {
        stats = new int[36];
        stats[0] = GlobalControl.Instance.wealth;
        stats[1] = GlobalControl.Instance.playerHP;
        stats[2] = GlobalControl.Instance.currentLevel;
        stats[3] = GlobalControl.Instance.currentWorld;
        stats[4] = GlobalControl.Instance.shootTime;
        stats[5] = GlobalControl.Instance.attachment;
        stats[6] = GlobalControl.Instance.healthInv;
        // Weapon stocks 02 through 20 take slots 7 to 25 in name order; the basic shell has no
        // slot.
        stats[7] = GlobalControl.Instance.weaponinv["02-Advanced-Shell"];
        stats[8] = GlobalControl.Instance.weaponinv["03-rocket"];
        stats[9] = GlobalControl.Instance.weaponinv["04-Grenade"];
        stats[10] = GlobalControl.Instance.weaponinv["05-CyclonBomb"];
        stats[11] = GlobalControl.Instance.weaponinv["06-Carpet-Bomb"];
        stats[12] = GlobalControl.Instance.weaponinv["07-LocatorBeacon"];
        stats[13] = GlobalControl.Instance.weaponinv["08-HeatSeekerShell"];
        stats[14] = GlobalControl.Instance.weaponinv["09-ClusterBombActual"];
        stats[15] = GlobalControl.Instance.weaponinv["10-Napalm"];
        stats[16] = GlobalControl.Instance.weaponinv["11-FireBall"];
        stats[17] = GlobalControl.Instance.weaponinv["12-AirStrikeLocatorBeacon"];
        stats[18] = GlobalControl.Instance.weaponinv["13-MeteorShowerLocatorBeacon"];
        stats[19] = GlobalControl.Instance.weaponinv["14-StickyGrenade"];
        stats[20] = GlobalControl.Instance.weaponinv["15-FatMan-Shell"];
        stats[21] = GlobalControl.Instance.weaponinv["16-MirvShell"];
        stats[22] = GlobalControl.Instance.weaponinv["17-Chain-Lightning"];
        stats[23] = GlobalControl.Instance.weaponinv["18-MG-Missle"];
        stats[24] = GlobalControl.Instance.weaponinv["19-FreezeBomb"];
        stats[25] = GlobalControl.Instance.weaponinv["20-RollerBomb"];
        stats[26] = GlobalControl.Instance.shield;
        stats[27] = GlobalControl.Instance.flares;
        stats[28] = GlobalControl.Instance.guides;
        stats[29] = GlobalControl.Instance.stealth;
        stats[30] = GlobalControl.Instance.haste;
        stats[31] = GlobalControl.Instance.gameSetup;
        stats[32] = GlobalControl.Instance.signedOut;
        stats[33] = GlobalControl.Instance.campaignScore;
        stats[34] = GlobalControl.Instance.mpWins;
        stats[35] = GlobalControl.Instance.gold;
    }
}
