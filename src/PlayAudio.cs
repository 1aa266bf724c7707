/*
 * Adds six AudioSources to its GameObject and plays each requested clip on the first idle one, so
 * up to six sounds can overlap.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {
	public AudioSet StepSet;

	private AudioSource[] sourceArray;
	
	void Awake() {
		sourceArray = new AudioSource[6];
		
		for (int i = 0; i < sourceArray.Length; i++) {
			sourceArray[i] = gameObject.AddComponent<AudioSource>();
			sourceArray[i].playOnAwake = false;
		}
	}
	
	public void PlayClip(AudioClip clip) {
		for (int i = 0; i < sourceArray.Length; i++) {
			// When all six sources are busy, the clip is dropped.
			if (!sourceArray[i].isPlaying) {
				sourceArray[i].clip = clip;
				sourceArray[i].Play();
				break;
			}
		}
	}
	
	public void PlayRandom(AudioSet audioSet) {
		PlayClip(audioSet.GetRandom());
	}

	public void PlayStep() {
		PlayRandom (StepSet);
	}
	
	public void StopAll() {
		for (int i = 0; i < sourceArray.Length; i++) {
			if (sourceArray[i].isPlaying)
				sourceArray[i].Stop();
		}
	}
}
