/*
 * Plays the step sound while layer 0's current clip is named "Walk", and stops it for any other
 * clip.
 */
using UnityEngine;

public class AudioSteps : MonoBehaviour {
	private AudioSource audioSource;
	private Animator anim;
	private MyCharecterController myCharecterController;
	AnimationInfo[] animInfo;
	void Awake () {
		audioSource = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
	}
	void Update () {
	}
	void PlayStepSFX(){
		animInfo = anim.GetCurrentAnimationClipState(0);
		// An empty clip array leaves the sound as it is.
		if(animInfo.Length>0){
			if(animInfo[0].clip.name.Equals("Walk")){
				// Without this check the clip would restart on every call.
				if(!audioSource.isPlaying)
					audioSource.Play();
			}else{
				audioSource.Stop();
			}
		}
	}
}
