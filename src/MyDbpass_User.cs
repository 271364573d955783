/*
 * Keeps one save slot's data: the constructor loads that slot's JSON file into a UserData, SaveAll
 * writes it back, DeleteAll deletes any slot's file by number, and GetFileDate reports the file's
 * last write time.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class MyDbpass_User
{
    /// <summary>
    /// Replace makes lists and arrays from the file take the place of those UserData's initializers
    /// and constructor fill in, rather than being added to them.
    /// </summary>
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

    /// <summary>
    /// The slot's save, fresh data when the slot has none, and null when its file can't be read.
    /// </summary>
    public UserData user;

    public bool saving;

    int slot;

    public MyDbpass_User(int slot)
    {
        this.slot = slot;
        user = new UserData();
        if (File.Exists(SavePath(slot)))
        {
            try
            {
                JsonConvert.PopulateObject(File.ReadAllText(SavePath(slot)), user, settings);
            }
            catch (JsonException)
            {
                // Only malformed JSON gives a null user; a file that cannot be opened throws out
                // of the constructor.
                user = null;
            }
        }
    }

    static string SavePath(int slot)
    {
        return Path.Combine(Application.persistentDataPath, "save" + slot + ".json");
    }

    public void SaveAll()
    {
        saving = true;
        File.WriteAllText(SavePath(slot), JsonConvert.SerializeObject(user));
        saving = false;
    }

    public void DeleteAll(int ID)
    {
        // Deletes the file of the given slot, which need not be this object's own.
        File.Delete(SavePath(ID));
    }

    public string GetFileDate()
    {
        if (!File.Exists(SavePath(slot)))
        {
            return null;
        }
        // Local time, formatted in the current culture.
        return File.GetLastWriteTime(SavePath(slot)).ToString();
    }
}
