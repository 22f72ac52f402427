/*
 * Wanders an object forever between random points inside its BoxCollider2D's area, which is
 * captured once in Awake before the collider is disabled. It waits a random time between moves.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
public class RandomPathing2D : MonoBehaviour 
{
   public float MinWaitTime;
   public float MaxWaitTime;
   public float Speed;
   
   public bool IsFacingRight;
   
   Transform _transform;
   
   Vector3 _centerWorld;
   Vector2 _max;
   
   void Awake()
   {
      _transform = transform;
      
      BoxCollider2D col = GetComponent<BoxCollider2D>();
      _max.x = col.size.x;
      _max.y = col.size.y;
      
      // The collider offset is local, so it is converted to a world-space centre for the wander
      // box.
      _centerWorld = transform.TransformPoint(new Vector3(col.offset.x, col.offset.y, 0));
      
      col.enabled = false;
   }
   
   void Start()
   {
      StartCoroutine(RandomWalk());
   }
   
   Vector3 NewRandomPosition()
   {
      // Example: a size of 4 by 2 gives x within ±2 and y within ±1 of the centre.
      return new Vector3(_centerWorld.x + Random.Range(_max.x * -1/2, _max.x/2),
                         _centerWorld.y + Random.Range(_max.y * -1/2, _max.y/2), 
                         0);
   }
   
   float NewWaitTime()
   {
      // The wait is drawn uniformly between the two inspector values on each loop.
      return Random.Range(MinWaitTime, MaxWaitTime);
   }
   
   IEnumerator RandomWalk()
   {
      while(true)
      {
         Vector3 pos = NewRandomPosition();
         _transform.FlipInDirectionTo(pos, IsFacingRight);
         _transform.positionTo(Speed, pos);
         yield return new WaitForSeconds(NewWaitTime());
      }
   }
}
