/*
 * Loads Scene1 via FadeManager, fading through black over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeSample : MonoBehaviour {

	public void FadeScene() {
		FadeManager.Instance.LoadLevel("Scene1", 2.0f, Color.black);
	}
}
