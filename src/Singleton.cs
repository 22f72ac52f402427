/*
 * Gives a lazily found static instance of T: the first Instance read searches the scene and caches
 * the result, and it logs an error if none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T: MonoBehaviour
{
    protected static T instance;
    
    public static T Instance
    {
        get 
        {
                if(instance == null)
                {
                    instance = (T) FindObjectOfType(typeof(T));
                    if(instance == null)
                    {
                        Debug.LogError("An instance of is needed in the scene, but there is none.");
                    }
                }
                    
                return instance;   
        }
    }
}
