/*
 * Button handlers step the assigned slider up or down by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderButtonScript : MonoBehaviour {
	

	public Slider slider;
	
    public void sliderIncrease () {
		slider.value = slider.value + 1;
	}
	
	public void sliderDecrease () {
		slider.value = slider.value - 1;
	}
}
