/*
 * In campaign mode only, shows the icon for the stored attachment id (1 to 5) on currentAddon.
 * Other ids, or other modes, leave the sprite as set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOnStart : MonoBehaviour {

	int addon;
	public Image currentAddon;
	public Sprite shieldIcon;
	public Sprite flareIcon;
	public Sprite guideIcon;
	public Sprite stealthIcon;
	public Sprite hasteIcon;

	// Use this for initialization
	void Start () {
		if (TurnControl.Instance.campaign) {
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
}
