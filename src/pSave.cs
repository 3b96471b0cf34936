/*
 * Stores which paint schemes are purchased as a binary file in persistent storage. PurchaseData
 * reads the purchased flag from each prefab under Prefab/PaintSchemes into an array. SavePurchases
 * writes that array, and LoadPurchases reads it back, or rebuilds it from the prefabs when no file
 * exists. Each index follows the order Resources.LoadAll returns the prefabs.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class PurchaseData
{
    public int[] stats;

    /// <summary>
    /// Each entry is 1 for a purchased scheme and 0 otherwise. Every prefab must have a
    /// PaintDetails component.
    /// </summary>
    public PurchaseData()
    {
        GameObject[] general = Resources.LoadAll<GameObject>("Prefab/PaintSchemes");
        stats = new int[general.Length];

        int i = 0;
        foreach (var prefab in general)
        {
            PaintDetails det = prefab.GetComponent<PaintDetails>();
            if (det.purchased)
            {
                stats[i] = 1;
            }
            else
            {
                stats[i] = 0;
            }
            i++;
        }

    }
}



public class pSave
{
    /// <summary>
    /// Saving builds a fresh PurchaseData, so it records the purchased flags on the prefabs at that
    /// moment.
    /// </summary>
    public static void SavePurchases()
    {
        FileStream file = File.Create(Application.persistentDataPath + "/pdata.sav");
        PurchaseData pdata = new PurchaseData();

        BinaryWriter writer = new BinaryWriter(file);
        // Layout is a count followed by that many values, all 32-bit ints written little-endian.
        // Two schemes, both purchased, give 2, 1, 1, which is 12 bytes.
        writer.Write(pdata.stats.Length);
        foreach (int stat in pdata.stats)
        {
            writer.Write(stat);
        }
        writer.Flush();
        file.Close();
    }

    public static int[] LoadPurchases()
    {
        if (File.Exists(Application.persistentDataPath + "/pdata.sav"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/pdata.sav", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            // The first int sets the array length, and the loop reads exactly that many values.
            int[] loaded = new int[reader.ReadInt32()];
            for (int n = 0; n < loaded.Length; n++)
            {
                loaded[n] = reader.ReadInt32();
            }
            file.Close();

            return loaded;
        }
        else
        {
            // With no save file, defaults come from the prefabs' current purchased flags, matching
            // what SavePurchases would write.
            int[] stats;
            GameObject[] general = Resources.LoadAll<GameObject>("Prefab/PaintSchemes");
            stats = new int[general.Length];

            int i = 0;
            foreach (var prefab in general)
            {
                PaintDetails det = prefab.GetComponent<PaintDetails>();
                if (det.purchased)
                {
                    stats[i] = 1;
                }
                else
                {
                    stats[i] = 0;
                }
                i++;
            }
            return stats;
        }
    }
}
