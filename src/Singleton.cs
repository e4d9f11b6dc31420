/*
 * Gives each subclass one lasting instance. GetInstance finds the first scene object of the type
 * and caches it. Awake keeps that instance, destroys any other copy's GameObject, and marks the
 * keeper DontDestroyOnLoad so it survives scene loads.
 */
using UnityEngine;

public abstract class Singleton<T_TYPE> : MonoBehaviour where T_TYPE : Singleton<T_TYPE>
{

    static private T_TYPE _instance;

    static public T_TYPE GetInstance()
    {
        if (_instance == null)
        {
            _instance = (T_TYPE)FindObjectOfType(typeof(T_TYPE));
        }
        return _instance;
    }

    protected virtual void Awake()
    {
        T_TYPE instance = GetInstance();
        if (instance == null)
        {
            instance = this as T_TYPE;
        }

        if (instance != this as T_TYPE)
        {
            Destroy(gameObject);
            return;
        }
        _instance = instance;
        DontDestroyOnLoad(gameObject);
    }

}
