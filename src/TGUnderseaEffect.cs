/*
 * Component whose Start and Update are empty; it has no effect.
 */
using UnityEngine;

public class TGUnderseaEffect : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
