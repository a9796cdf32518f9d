/*
 * At Start, puts the renderer on the character sorting layer and uses the sortingLayer value as
 * its order within that layer.
 */
using UnityEngine;

public class PolygonRenderOrder : MonoBehaviour 
{
	
	public int sortingLayer;
	void Start () 
	{
		transform.GetComponent<Renderer>().sortingLayerName = "character";
		transform.GetComponent<Renderer>().sortingOrder = sortingLayer;
	}
}
