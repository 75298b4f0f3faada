/*
 * Loads StreamingAssets/config.txt once, when Instance is first read, into a TextSectionLoader
 * table, then answers integer lookups by section and key from that table. A missing file is logged
 * and leaves the table without the file's data.
 */
using System.IO;
using UnityEngine;

// 配置表: StreamingAssets/config.txt (制表符分隔, 按行id与列名取值)
public class ConfigLoader
{
    private static ConfigLoader instance;
    private TextSectionLoader table = new TextSectionLoader();

    public static ConfigLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigLoader();
            }
            return instance;
        }
    }

    public ConfigLoader()
    {
        string path = Application.streamingAssetsPath + "/config.txt";
        if (File.Exists(path))
        {
            table.ApplyNewlineTableA(File.ReadAllText(path));
        }
        else
        {
            Debug.Log("ConfigFile error:" + path);
        }
    }

    public int GetIntFromConfigOrZero(string section, string key)
    {
        return table.GetIntValueA(section, key);
    }
}
