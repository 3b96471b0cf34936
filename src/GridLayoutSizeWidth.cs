/*
 * Sizes a GridLayoutGroup's cells once at Start as squares, fitting the given number of columns
 * into the object's current RectTransform width.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutSizeWidth : MonoBehaviour {

	public int columns;
	// Use this for initialization
	void Start () {
		float gridWidth = this.gameObject.GetComponent<RectTransform>().rect.width;
		// For example, a rect 800 units wide with 5 columns gives cells of 160 by 160.
		Vector2 cellSize = new Vector2(gridWidth / columns, gridWidth / columns);
		this.gameObject.GetComponent<GridLayoutGroup>().cellSize = cellSize;
	}
}
