/*
 * Creates one shared instance of T per type T, on the first read of Instance. The setter only
 * stores a value while none exists, so once Instance has been read or set, later assignments are
 * ignored.
 */
using UnityEngine;

public class ManageTemplate<T> where T : new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }

        set
        {
            if (_instance != null) return;

            _instance = value;
        }
    }
}
