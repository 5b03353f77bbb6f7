/*
 * Shows one toggle per TGExtra on the plane, found by polling. After an extra is used, its toggle
 * is locked until no extra reports isLocked. clicked disables the toggle of an extra that was
 * unlocked, and unlock polls every 0.5 s to re-enable toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDExtra : MonoBehaviour {
	public Toggle[] btnExtra;
	
	private TGExtra[] extras;

	public void Start () {
		InvokeRepeating("findAircraft", 0.2f, 0.2f);
	}

	void findAircraft () {
		TGPlaneControl aircraft = FindObjectOfType<TGPlaneControl>();

		if(aircraft != null) {
			extras = aircraft.GetComponents<TGExtra>();
			for(int i=0; i<extras.Length; i++) {
				btnExtra[i].gameObject.SetActive(true);
			}
			CancelInvoke("findAircraft");
		}
	}

	void Update () {

	}

	public void clicked (int indice) {
		if(!extras[indice].isLocked) {
			btnExtra[indice].interactable = false;
			InvokeRepeating("unlock", 0.5f, 0.5f);
		}
		
		// The extra's own clicked runs after the lock check, so the check sees its state from
		// before the click.
		extras[indice].clicked();
	}

	void unlock () {
		bool unlockAll = true;
		for(int i=0; i<extras.Length; i++) {
			if(!extras[i].isLocked) {
				btnExtra[i].interactable = true;
			}else {
				unlockAll = false;
			}
		}

		// Polling stops only once no extra is locked.
		if(unlockAll)
			CancelInvoke("unlock");
	}
}
