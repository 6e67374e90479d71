using UnityEngine;
using System;

[Serializable]
public class OneShotAudio : MonoBehaviour
{
	public virtual void PlayAudio(AudioClip clip){
		AudioSource source = GetComponent(typeof(AudioSource)) as AudioSource;
		source.clip = clip;
		source.Play();
		// The object is removed once the clip has played.
		Destroy(gameObject, clip.length);
	}
}
