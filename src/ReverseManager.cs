using UnityEngine;

// The thrust reverser: opening plays the aircraft's reverse animation forward, closing plays it
// backward from where it is, as GearManager does with the gear. Repeated calls with the same
// status change nothing.
public class ReverseManager : MonoBehaviour {

	public string animationName = "Reverse";
	public float speed = 0.5f;
	[HideInInspector]
	public bool reverseOn;

	private Animation animAircraft;

	public void setReverseStatus (bool status) {
		if (status == reverseOn)
			return;
		reverseOn = status;

		if (animAircraft == null)
			animAircraft = gameObject.GetComponentInChildren<Animation>();
		if (animAircraft == null || animAircraft[animationName] == null)
			return;

		AnimationState state = animAircraft[animationName];
		if (!state.enabled) {
			state.normalizedTime = status ? 0 : 1;
		}
		state.speed = status ? speed : -speed;
		animAircraft.Play(animationName);
	}
}
