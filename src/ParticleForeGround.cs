/*
 * Draws the particle renderer on the Foreground sorting layer, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleForeground : MonoBehaviour 
{
	void Start () 
   	{
    	GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
}
