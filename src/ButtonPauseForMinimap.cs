/*
 * Declares an empty MonoBehaviour that adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonPauseForMinimap : MonoBehaviour {



}
