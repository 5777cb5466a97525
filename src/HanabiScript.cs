/*
 * Plays the attached AudioSource's clip once per second, starting one second after Start, for as
 * long as the object runs coroutines.
 */
using UnityEngine;
using System.Collections;

public class HanabiScript : MonoBehaviour {

	AudioSource hanabiSound;
	// Use this for initialization
	void Start () {
		hanabiSound=GetComponent<AudioSource>();
		StartCoroutine(hanabi());
	}

	IEnumerator hanabi(){				
		while(true){
			
			yield return new WaitForSeconds(1);

			hanabiSound.PlayOneShot(hanabiSound.clip);
		}
		
	}	

}
