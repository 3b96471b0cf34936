using UnityEngine;
using UnityEngine.UI;

public class SliderText : MonoBehaviour {

public Text text;
public Slider sliderAmount;
	
	void Update () {
    	// Refreshed every frame; 2.46 shows as 2.5, whole numbers show without a decimal, 0 as 0.
    	text.text = sliderAmount.value.ToString("0.#");
    }
}
