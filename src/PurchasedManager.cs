/*
 * Loads every GameObject prefab under Resources "Prefab/PaintSchemes" when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasedManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GameObject[] gos = Resources.LoadAll<GameObject> ("Prefab/PaintSchemes");
		foreach (GameObject go in gos) {
		}
	}
}
