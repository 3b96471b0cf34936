/*
 * Sizes a GridLayoutGroup's cells once at Start as squares, fitting the given number of rows into
 * the object's current RectTransform height.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutSizeHeight : MonoBehaviour {

	public int rows;
	// Use this for initialization
	void Start () {
		float gridHeight = this.gameObject.GetComponent<RectTransform>().rect.height;
		// For example, a rect 600 units tall with 4 rows gives cells of 150 by 150.
		Vector2 cellSize = new Vector2(gridHeight / rows, gridHeight / rows);
		this.gameObject.GetComponent<GridLayoutGroup>().cellSize = cellSize;
	}
}
