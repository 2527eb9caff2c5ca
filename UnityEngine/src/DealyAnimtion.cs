/*
 * Disables the assigned Animation in Awake, then re-enables and plays it dealy_time seconds after
 * Start through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DealyAnimtion : MonoBehaviour {
	public Animation anim;
	public float dealy_time;
	void Awake(){
		if (anim != null) {
			this.anim.enabled = false;
		}
	}
	void Start () {
		if (anim != null) {
			StartCoroutine (DelayPlay());
		}
	}

	IEnumerator DelayPlay(){
		// WaitForSeconds counts scaled time, so a zero timeScale holds the animation back.
		yield return new WaitForSeconds (dealy_time);
		this.anim.enabled = true;
		anim.Play ();
	}
}
