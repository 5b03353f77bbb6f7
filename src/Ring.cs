/*
 * A ring obstacle that caches its transform in Awake, so SetParent and SetPosition work straight
 * after instantiation, before Start runs.
 */
using UnityEngine;

public class Ring : MonoBehaviour
{

    [HideInInspector]
    public Transform myTransform;
    // Use this for initialization
    void Awake()
    {
        myTransform = GetComponent<Transform>();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetParent(Transform parent)
    {
        myTransform.parent = parent;
    }
    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Moves by the difference between the two positions, keeping any existing offset, but sets the
    /// rotation absolutely.
    /// </summary>
    public void SetPosition(RingPosition prevPosition, RingPosition position)
    {
        myTransform.position += position.position - prevPosition.position;
        myTransform.rotation = position.rotation;
    }
}
