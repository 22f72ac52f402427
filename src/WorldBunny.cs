/*
 * Walks the player's marker along the world path to a clicked stage, one path node at a time, and
 * records each frame's position so the fox can trail behind. GoToStage finds the start and end
 * indices in the path order, hides the level select and starts the walk coroutine. When the walk
 * ends, the level select reopens for the clicked stage.
 */
using System.Collections;
using UnityEngine;


public class WorldBunny : MonoBehaviour
{
    public Transform CurrentPath;

    const float SPEED = 2.5f;
    
    bool _currentlyPathing;
    
    public void GoToStage(Transform to)
    {
        // A click during a walk is ignored, so two coroutines never move the bunny at once.
        if(_currentlyPathing)
        {
           return; 
        }
        
        // An index stays 0, the first path node, if its transform is not found in the path order.
        int indexFrom = 0, indexTo = 0;

        for(int i=0; i < WorldManager.Path.PathOrder.Length; i++)
        {
            if(WorldManager.Path.PathOrder[i] == CurrentPath)
            {
                indexFrom = i;
            }
            if(WorldManager.Path.PathOrder[i] == to)
            {
                indexTo = i;
            }
            
            if(indexFrom != 0 && indexTo != 0)
            {
                break;
            }
        }

        _currentlyPathing = true;
        WorldManager.HideLevelSelect();
        StartCoroutine(Pathing(indexFrom, indexTo, WorldManager.LastStageClicked));
    }

	void Awake() 
	{
	    WorldManager.Bunny = this;
	    
	    // Restores the position from the last stage loaded; 0 means nothing is stored, and then
	    // CurrentPath keeps its inspector value.
	    int lastLevel = PlayerPrefs.GetInt("LastSelectedLevel");
	    
	    if(lastLevel != 0)
	    {
	        GameObject go = GameObject.Find("Stage" + lastLevel);
	        if(go != null)
	        {
	            CurrentPath = go.GetComponent<StageSelect>().ConnectedPath;    
	        }
	    }
	    
	    transform.position = CurrentPath.position;    
	}
	
	// The stage is the one clicked when the walk began: an ignored click during the walk has
	// already overwritten LastStageClicked.
	IEnumerator Pathing(int indexFrom, int indexTo, int stage)
	{
	    Vector3 newPos;
	    if(indexFrom > indexTo)
        {
            for(int i=indexFrom; i >= indexTo; i--)
            {
                // MoveTowards returns the target itself once it is within one step, so this loop
                // ends on arrival.
                while(transform.position != WorldManager.Path.PathOrder[i].position)
                {
                    // The position is saved before each move, so the fox replays the bunny's path
                    // with a delay.
                    WorldManager.Fox.SaveNewPosition(transform.position);
                    newPos = Vector3.MoveTowards(transform.position, WorldManager.Path.PathOrder[i].position, SPEED * Time.deltaTime);
                    transform.FlipInDirectionTo(newPos, true);
                    transform.position = newPos;
                    yield return null;
                }

                CurrentPath = WorldManager.Path.PathOrder[i];
            }   
        }
        else
        {
            for(int i=indexFrom; i <= indexTo; i++)
            {
                while(transform.position != WorldManager.Path.PathOrder[i].position)
                {
                    WorldManager.Fox.SaveNewPosition(transform.position);
                    newPos = Vector3.MoveTowards(transform.position, WorldManager.Path.PathOrder[i].position, SPEED * Time.deltaTime);
                    transform.FlipInDirectionTo(newPos, true);
                    transform.position = newPos;
                    yield return null;
                }

                CurrentPath = WorldManager.Path.PathOrder[i];
            }
        }
        
        _currentlyPathing = false;
        WorldManager.LastStageClicked = stage;
        WorldManager.ShowLevelSelect(stage);
	}
}
