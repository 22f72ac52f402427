/*
 * Trails the bunny by FrameRetardiation recorded steps, using a ring buffer of positions that the
 * bunny pushes on each frame it moves.
 */
using UnityEngine;

public class WorldFox : MonoBehaviour
{
    public int FrameRetardiation;
    
    Vector3[] _savedPosition;
    int _currentPos = 0;
    bool _isFoxActive;
    
    void Awake()
    {
        WorldManager.Fox = this;
        _savedPosition = new Vector3[FrameRetardiation];
    }
    
    void Start()
    {
        transform.position = WorldManager.Bunny.CurrentPath.position;
    }
    
   
    public void SaveNewPosition(Vector3 pos)
    {
        _savedPosition[_currentPos] = pos;
        
        _currentPos++;
        if(_currentPos >= FrameRetardiation)
        {
            _isFoxActive = true;
            _currentPos = 0;
        }
        
        // After the buffer first fills, the next slot to be overwritten holds the oldest position;
        // with 30 slots, that is the oldest of the last 30 saves.
        if(_isFoxActive)
        {
            transform.FlipInDirectionTo(_savedPosition[_currentPos], true);
            transform.position = _savedPosition[_currentPos];
        }
    }
}
