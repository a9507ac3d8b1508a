/*
 * Gives lazy, lock-guarded access to one shared T. The first read of Instance finds an existing T
 * in the scene, or creates a GameObject holding one, and keeps it across scene loads. Static
 * fields are separate for each closed generic type, so each T has its own instance, lock and flag.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static object _lock = new object();

    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                // Once OnDestroy has run on any Singleton<T> of this T, every later read returns
                // null.
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T) FindObjectOfType(typeof(T));

                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopening the scene might fix it.");
                        // If duplicates exist, the first one found stays cached and is returned
                        // without DontDestroyOnLoad.
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                    
                    DontDestroyOnLoad(_instance);
                }

                return _instance;
            }
        }
    }
    

    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }
}
