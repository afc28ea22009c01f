using UnityEngine;

public class CUBEVALUES : MonoBehaviour {

	public int rownum;
	public int cubecolor;
	public bool hit_floor;

	// GAMEPLAY2 ends the game when a cube above the bottom row has touched the floor.
	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "floor") {
			hit_floor = true;
		}
	}
}
