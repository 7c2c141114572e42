// Scenes "Cinematic1".."Cinematic4": the story scene between levels. A pressed A skips it (SkipIntro); its timeline switches
// the lighting midway (LightingChanger) and at the end re-enables the object with GoToGlobeFromIntro, which goes to the globe.
using System;
using System.Collections;
using UnityEngine;
using static Build;

public static partial class Scenes {
	static readonly string[] CinematicCaptions = { "The crew gets a new plane", "Hacked!", "Strange lights over the Andes", "The last flight" };

	static Action Cinematic(int n) => () => {
		if (Settings.metagame == null) {		// booted straight into it: the slot and keyboards the previous scene would have set
			EraseSlot0IfNeverSaved();
			SaveSystem.LoadGame(0);
			Settings.inControlObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InControl/InControl"));
		}
		GameObject cam = Go("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		Audio(cam).loop = true;
		Txt("Caption", Go("Canvas").transform, CinematicCaptions[n - 1]);
		Go("Skip").AddComponent<SkipIntro>();
		LightingChanger light = Go("Lighting").AddComponent<LightingChanger>();
		light.ambienceColor = new Color(0.6f, 0.6f, 0.7f);
		light.ambienceColor2 = new Color(0.2f, 0.2f, 0.4f);
		light.skyboxMaterial = new Material { name = "Skybox" + n };
		GameObject end = Go("End");
		end.AddComponent<GoToGlobeFromIntro>();
		Timeline timeline = Go("Timeline").AddComponent<Timeline>();
		timeline.cues = new[] { (4f, light.gameObject), (8f, end) };
	};
}

// The cinematic's timeline (what Unity's Timeline activation track does there): at each cue time it switches an object off and on.
public class Timeline : MonoBehaviour {
	public (float time, GameObject target)[] cues;

	IEnumerator Start () {
		float t = 0;
		foreach (var cue in cues) {
			yield return new WaitForSeconds(cue.time - t);
			t = cue.time;
			cue.target.SetActive(false);
			cue.target.SetActive(true);
		}
	}
}
