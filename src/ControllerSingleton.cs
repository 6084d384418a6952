/*
 * Gives one shared component of type T: the first read of Instance looks for an existing T in the
 * loaded scenes and, only if none is found, makes a new GameObject and adds a T to it.
 */
using UnityEngine;

public class ControllerSingleton<T> : MonoBehaviour where T : Component
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    var singletonOB = new GameObject("___ControllerSingletonOB___");
                   _instance = singletonOB.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }
}
