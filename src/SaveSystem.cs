/*
 * Keeps one binary save file per player name in Application.persistentDataPath, named after the
 * player with a .data extension. Saving and new-save creation build an IrisData, either from the
 * live player or from defaults, and serialize it with BinaryFormatter. Loading returns null when
 * the file is absent. Listing and deleting work on every .data file in that folder.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static void SaveIris(IrisBase i)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file, so each save fully replaces the earlier one
        // for that name.
        FileStream stream = new FileStream(Application.persistentDataPath + "/" + i.playerName + ".data", FileMode.Create);
        IrisData data = new IrisData(i);
        formatter.Serialize(stream, data);
        stream.Close();
        Debug.Log("Saved Player");
    }

    public static IrisData LoadIris(string playerName)
    {
        string path = Application.persistentDataPath + "/" + playerName + ".data";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder limits what Deserialize may construct to IrisData.
            formatter.Binder = new IrisDataBinder();
            // The using declaration closes the file even when Deserialize throws.
            using FileStream stream = new FileStream(path, FileMode.Open);

            IrisData data = formatter.Deserialize(stream) as IrisData;
            stream.Close();

            return data;
        }

        Debug.Log("No save data found");
        return null;
    }

    public static void CreateNewSave(string playerName)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = new FileStream(Application.persistentDataPath + "/" + playerName + ".data", FileMode.Create);
        IrisData data = new IrisData(playerName);
        formatter.Serialize(stream, data);
        stream.Close();
        Debug.Log("Created new save: " + playerName);
    }

    public static string[] GetAllSaveNames()
    {
        string[] allFiles = Directory.GetFiles(Application.persistentDataPath + "/", "*.data");
        string[] saveNames = new string[allFiles.Length];

        for (int i = 0; i < allFiles.Length; i++)
        {
            saveNames[i] = Path.GetFileName(allFiles[i]);
            // Example: a path ending in hero.data yields hero, the form that LoadIris and
            // DeleteSave take.
            saveNames[i] = saveNames[i].Replace(".data", "");
        }

        return saveNames;
    }

    public static void DeleteAllSaves()
    {
        string[] allFiles = Directory.GetFiles(Application.persistentDataPath + "/", "*.data");
        foreach (string file in allFiles)
        {
            File.Delete(file);
        }
    }
    public static void DeleteSave(string saveName)
    {
        // File.Delete does not throw when the file is absent, so deleting an unknown name does
        // nothing.
        File.Delete(Application.persistentDataPath + "/" + saveName + ".data");
    }

    //Only the save data type may be read back from a save file
    private sealed class IrisDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(IrisData).FullName)
            {
                return typeof(IrisData);
            }

            // Any other type name in the stream stops deserialization, and the exception
            // propagates out of LoadIris to its caller.
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
