/*
 * Sixty seconds after Start, slides the object to x 10.66 over five seconds while shaking its y
 * rotation for six.
 */
using UnityEngine;
using System.Collections;

public class cirnoScript : MonoBehaviour {

	void Start () {
		StartCoroutine(cirno());
	}
	
	IEnumerator cirno(){
		yield return new WaitForSeconds(60);

		iTween.MoveTo(gameObject,iTween.Hash("x",10.66f,"time",5.0f,"easetype",iTween.EaseType.easeInOutSine));

		iTween.ShakeRotation(gameObject,iTween.Hash("y",100,"time",6f));
		
	}
}
