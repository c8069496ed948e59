using UnityEngine;
using System.IO; // Required for file operations

public class ArchiveSystem
{
    // 保存数据到文件
    public static void Save(string saveFileName, object data)
    {
        // A failed write throws to the caller, so a lost save is never taken for a saved game.
        string json = JsonUtility.ToJson(data);
        string path = Path.Combine(Application.persistentDataPath, saveFileName);
        File.WriteAllText(path, json);
    }

    // 从文件加载数据
    public static T Load<T>(string saveFileName)
    {
        string path = Path.Combine(Application.persistentDataPath, saveFileName);
        try
        {
            string json = File.ReadAllText(path);
            return JsonUtility.FromJson<T>(json);
        }
        catch (System.Exception)
        {
            // Any read or parse failure gives null for classes, which callers take as "no save".
            return default(T);
        }
    }

    // 删除保存的文件
    public static void DeleteSaveFile(string saveFileName)
    {
        string path = Path.Combine(Application.persistentDataPath, saveFileName);
        try
        {
            File.Delete(path);
        }
        catch (System.Exception)
        {
        }
    }

    // 检查文件是否存在
    public static bool SaveFileExists(string saveFileName)
    {
        string path = Path.Combine(Application.persistentDataPath, saveFileName);
        return File.Exists(path);
    }
}
