/*
 * Shows one of four hints, picked at random when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipText : MonoBehaviour {

	public Text tip;
	// Use this for initialization
	void Start () 
	{
		// The integer Range excludes its upper bound, so tipNum is 1 to 4 and every value sets a
		// tip.
		int tipNum = Random.Range(1, 5);
		if (tipNum == 1)
		{
			tip.text = "Each weapon has it's own unique weight.  Be sure to adjust the power amount accordingly.";
		}
		if (tipNum == 2)
		{
			tip.text = "Use the Tank Designer to personalize your tank.";
		}
		if (tipNum == 3)
		{
			tip.text = "Be sure to watch out for mines during the campaign.  They have a red light on top to mark their position";
		}
		if (tipNum == 4)
		{
			tip.text = "Some enemies can fire at you even if they aren't visible.";
		}
	}
}
