/*
 * Unity component whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class WorldMap : MonoBehaviour {
	private void Start () {
	}
	
	private void Update () {
	}
}
