/*
 * Animates a gear indicator's text and arrow images from the GearManager state that HUDControl
 * assigns. Each instance ticks at its own random interval between 1 and 3 s. Gear down shows both
 * images. Gear up hides the text and hides the arrow every third tick. Moving up hides the arrow
 * and then the text on following ticks, and moving down shows the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDGearEffect : MonoBehaviour {

	[HideInInspector]
	public GearManager gearManager;
	public Image texto;
	public Image seta;

	private int ctd;

	void Start () {
		InvokeRepeating("updateStatus", 0.1f, Random.Range(10f, 30f)/10);
	}

	void updateStatus () {
		if(gearManager == null)
			return;

		ctd ++;

		if(gearManager.GEAR_STATE == GearManager.GEAR_DOWN) {
			texto.enabled = true;
			seta.enabled = true;
		}else if(gearManager.GEAR_STATE == GearManager.GEAR_UP) {
			texto.enabled = false;
			seta.enabled = ctd % 3 == 0 ?false:seta.enabled;

		}else if(gearManager.GEAR_STATE == GearManager.GEAR_DOWN_TO_UP) {
			if(seta.enabled) {
				seta.enabled = false;
			}else {
				texto.enabled = false;
			}
		}else if(gearManager.GEAR_STATE == GearManager.GEAR_UP_TO_DOWN) {
			if(!texto.enabled) {
				texto.enabled = true;
			}
		}
	}
}
