// Stand-in for the iOS native plug-in's iCloudManager and ISN_Singleton: iCloud is not available, so
// setString stores nothing.
using UnityEngine;

public class ISN_Singleton<T> where T : class, new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

public class iCloudManager : ISN_Singleton<iCloudManager>
{
    public void setString(string key, string val)
    {
        Debug.Log("[iCloud] Not available: '" + key + "' is not stored");
    }
}
