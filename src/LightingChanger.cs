/*
 * Sets the first ambient sky color on the first enable, and on every later enable switches to the
 * second color and the skybox material.
 */
using UnityEngine;

public class LightingChanger : MonoBehaviour {

	public Color ambienceColor;
	public Color ambienceColor2;
	public Material skyboxMaterial;
	int activations = 0;

	void Start () {
		
	}
	
	void OnEnable () {
		activations++;
		if (activations > 1) {
			RenderSettings.skybox = skyboxMaterial;
			RenderSettings.ambientSkyColor = ambienceColor2;
			Debug.Log("Changed skybox");
		}else{
			RenderSettings.ambientSkyColor = ambienceColor;
		}
	}

	void Update () {

	}
}
