/*
 * Puts the particle renderer on the foreground layer at order 2.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "foreground";
		particleSystem.renderer.sortingOrder = 2;
	}	
}
