/*
 * Orders its children by name, so a child named "3" lands at index 2; the names must be the
 * numbers 1 to the child count.
 */
using UnityEngine;

public class WorldPath : MonoBehaviour
{
    public Transform[] PathOrder;
    
    void Awake()
    {
        WorldManager.Path = this;
        
        int childs = transform.childCount;
        PathOrder = new Transform[childs];
        
        for(int i=0; i < childs; i++)
        {
            PathOrder[int.Parse(transform.GetChild(i).name) - 1] = transform.GetChild(i);
        }
    }
}
