/*
 * Empty component with no fields or behaviour of its own.
 */
#pragma warning disable 649
using UnityEngine;

public class PinchZoom : MonoBehaviour {


}
