using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{
	public float TimeToDestroy = 1f;

	// Use this for initialization
	void Start ()
    {
        Destroy(gameObject, TimeToDestroy);
	}
}
