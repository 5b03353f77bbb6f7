/*
 * Sets the aircraft up from its own hierarchy. install() collects the light markers and glass
 * parts named after BuilderVARIABLES, measures the model (eixoDistancia is its length along the
 * fuselage, dist the larger of length and wingspan; AircraftInfo.aircraftSize when nothing is
 * drawn), sizes the light flares for it and takes the body material as the extra material when
 * none is set. It runs on Awake and again whenever called, giving the same result.
 */
using UnityEngine;
using System.Collections.Generic;

public class TGAircraftCreator : MonoBehaviour {

	[HideInInspector]
	public float eixoDistancia;
	[HideInInspector]
	public float dist;
	[HideInInspector]
	public GameObject[] lstLightsVetor = new GameObject[0];
	[HideInInspector]
	public GameObject[] lstGlassVetor = new GameObject[0];
	public Material materialExtra;

	void Awake () {
		install();
	}

	public void install () {
		string[] lightMarkers = { BuilderVARIABLES.LIGHT_GREEN, BuilderVARIABLES.LIGHT_RED, BuilderVARIABLES.LIGHT_TRANSPONDER,
			BuilderVARIABLES.LIGHT_WHITE, BuilderVARIABLES.LIGHT_FAROL, BuilderVARIABLES.LIGHT_BLINK };
		List<GameObject> lights = new List<GameObject>();
		List<GameObject> glass = new List<GameObject>();
		foreach (Transform t in GetComponentsInChildren<Transform>(true)) {
			for (int i = 0; i < lightMarkers.Length; i++) {
				if (t.name.IndexOf(lightMarkers[i]) >= 0) {
					lights.Add(t.gameObject);
					break;
				}
			}
			if (t.name.IndexOf(BuilderVARIABLES.GLASS) >= 0) {
				glass.Add(t.gameObject);
			}
		}
		lstLightsVetor = lights.ToArray();
		lstGlassVetor = glass.ToArray();

		// Measured level, so the heading the aircraft stands at does not widen the box.
		Transform model = transform.Find("_model") != null ? transform.Find("_model") : transform;
		Quaternion rotation = transform.rotation;
		transform.rotation = Quaternion.identity;
		MeshRenderer[] meshes = model.GetComponentsInChildren<MeshRenderer>(true);
		Bounds bounds = meshes.Length > 0 ? meshes[0].bounds : new Bounds();
		for (int i = 1; i < meshes.Length; i++) {
			bounds.Encapsulate(meshes[i].bounds);
		}
		transform.rotation = rotation;

		eixoDistancia = bounds.size.z;
		dist = Mathf.Max(bounds.size.x, bounds.size.z);
		AircraftInfo info = GetComponent<AircraftInfo>();
		if (dist <= 0 && info != null) {
			eixoDistancia = dist = info.aircraftSize;
		}

		foreach (LightBlinking light in GetComponentsInChildren<LightBlinking>(true)) {
			light.setFlareBig(dist);
		}
		foreach (LightManager light in GetComponentsInChildren<LightManager>(true)) {
			light.setFlareBig(dist);
		}

		if (materialExtra == null && meshes.Length > 0) {
			materialExtra = meshes[0].material;
		}
	}
}
