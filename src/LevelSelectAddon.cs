/*
 * Shows the icon for the equipped attachment code: 1 shield, 2 flare, 3 guide, 4 stealth, 5 haste.
 * Any other value leaves the sprite as set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectAddon : MonoBehaviour {

	private int addon;
	public Image currentAddon;

	public Sprite shieldIcon;
	public Sprite flareIcon;
	public Sprite guideIcon;
	public Sprite stealthIcon;
	public Sprite hasteIcon;

	void Start() {
		 addon = GlobalControl.Instance.attachment;
		if (addon == 1) {
			currentAddon.sprite = shieldIcon;
		}
		if (addon == 2) {
			currentAddon.sprite = flareIcon;
		}
		if (addon == 3) {
			currentAddon.sprite = guideIcon;
		}
		if (addon == 4) {
			currentAddon.sprite = stealthIcon;
		}
		if (addon == 5) {
			currentAddon.sprite = hasteIcon;
		}
	}
}
