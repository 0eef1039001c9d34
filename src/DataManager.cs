using UnityEngine;
using System.IO;


public class DataManager : MonoBehaviour
{
    private static DataManager instance;
    private static string fileLocation;
public PersistedData data = new PersistedData();
    public DataManager()
    {
    }
    public static PersistedData persistentData = new PersistedData();
    void saveIns()
    {
        save();
    }
    private void Awake()
    {
        // Awake must run before any static save or load call, since load writes through instance
        // and both methods use fileLocation.
        instance = this;
        fileLocation = Application.persistentDataPath + "/PersistedData.json";
        load();
    }
    public static void save()
    {
        // Serializes the static persistentData rather than the instance's data field.
        string json = JsonUtility.ToJson(persistentData);
        File.WriteAllText(fileLocation, json);
    }
    public static void load()
    {
        // With no file, persistentData and data remain two separate default objects; they become
        // one shared object only after a successful load.
        if (File.Exists(fileLocation))
        {
            string json = File.ReadAllText(fileLocation);
            persistentData = JsonUtility.FromJson<PersistedData>(json);
            instance.data = persistentData;
        }
    }
}
[System.Serializable]
public class PersistedData
{
    public string gameVersion;
    public int debug = 0;
    public int controllerBridge = 0;

    public KeyCode[] gamepadButtonsMappedKeyCodes;
}
