/*
 * Saves and loads objects as JSON text in files under Application.persistentDataPath, with each
 * file name given relative to that folder.
 */
using UnityEngine;
using System.IO;

public class SaveLoad : MonoBehaviour
{
    FileStream file;

    public bool CheckIfExists(string path)
    {
        if (File.Exists(Application.persistentDataPath + "/" + path))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the parsed T boxed as object, so callers must cast it back; the file must already
    /// exist.
    /// </summary>
    public object LoadFile<T>(string path)
    {
        file = File.Open(Application.persistentDataPath + "/" + path, FileMode.Open);
        StreamReader reader = new StreamReader(file);
        T obj = JsonUtility.FromJson<T>(reader.ReadToEnd());
        file.Close();
        return obj;
    }

    public void SaveFile<T>(object myObj, string path)
    {
        // File.Create replaces any existing file of that name.
        file = File.Create(Application.persistentDataPath + "/" + path);
        // Throws InvalidCastException if myObj is not a T.
        T obj = (T)myObj;
        StreamWriter writer = new StreamWriter(file);
        writer.Write(JsonUtility.ToJson(obj));
        writer.Flush();
        file.Close();
    }

    public void DeleteFile<T> (string path)
    {  
        if(CheckIfExists(path))
        {
            File.Delete(Application.persistentDataPath + "/" + path);
        }
    }
}
