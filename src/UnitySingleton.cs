/*
 * Finds or adds one T on the shared container object, which is made once and kept across scene
 * loads.
 */
using UnityEngine;

public class UnitySingleton<T> : SingletonContainer where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (container == null)
            {
                container = new GameObject("SingletonContainer");
                DontDestroyOnLoad(container);
            }
            T instance = container.GetComponent<T>();
            if (instance == null)
            {
                instance = container.AddComponent<T>();
            }
            return instance;
        }
    }
}
