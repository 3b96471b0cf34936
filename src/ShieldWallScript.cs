using UnityEngine;

/// <summary>
/// A shield wall's health, lowered by explosions; the wall is removed at zero.
/// </summary>
public class ShieldWallScript : MonoBehaviour {

	public float hp = 100.0f;

	void Update () {
		if (hp <= 0) {
			Destroy (gameObject);
		}
	}
}
