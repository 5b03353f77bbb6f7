/*
 * Destroys its GameObject timeToDestroy seconds after Start.
 */
using UnityEngine;

public class RoadSmokeManager : MonoBehaviour
{
	public float timeToDestroy = 3.0f;

	void Start()
    {
		Invoke ("destruir", timeToDestroy);
	}

	private void destruir()
    {
		
		Destroy (gameObject);


	}
}
