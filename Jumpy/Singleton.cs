/*
 * Gives each component type a shared instance, found in the scene the first time it is accessed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));


                // While nothing is found, every access searches again, logs an error and returns
                // null.
                if (instance == null)
                {
                    Debug.LogError("An instance of " + typeof(T) +
                    " is needed in the scene, but there is none.");
                }
            }

            return instance;
        }
    }
}
