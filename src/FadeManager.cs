/*
 * Runs one scene change at a time: an inactive full-screen sprite under a DontDestroyOnLoad
 * manager fades in to the given color over interval seconds, the scene loads, and the sprite fades
 * out again over the same time. A call made while a fade is running is ignored, because isFading
 * stays set until the fade-out ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シーン切り替えのフェード。画面全体を覆う色がinterval秒で濃くなり、シーンを読み込み、interval秒で消える。
/// フェード中の呼び出しは無視する。
/// </summary>
public class FadeManager : MonoBehaviour {

	private static FadeManager instance;

	public static FadeManager Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject ("FadeManager");
				DontDestroyOnLoad (obj);
				instance = obj.AddComponent<FadeManager> ();
			}
			return instance;
		}
	}

	//画面を覆うオブジェクト
	private SpriteRenderer fade;

	private bool isFading;

	void Awake () {
		GameObject fadeObject = new GameObject ("fade");
		fadeObject.transform.SetParent (transform, false);
		fade = fadeObject.AddComponent<SpriteRenderer> ();
		// The cover stays hidden except while a fade is running.
		fadeObject.SetActive (false);
	}

	public void LoadLevel (string scene, float interval, Color color) {
		if (isFading) {
			return;
		}
		StartCoroutine (TransScene (scene, interval, color));
	}

	private IEnumerator TransScene (string scene, float interval, Color color) {
		isFading = true;
		fade.gameObject.SetActive (true);
		float time = 0;
		//だんだん暗く
		while (time < interval) {
			// Alpha climbs with elapsed time: with interval 1 at 60 frames per second, it rises by
			// 1/60 each frame and passes 0.5 after about 30 frames. With interval 0 both loops are
			// skipped.
			fade.color = new Color (color.r, color.g, color.b, time / interval);
			yield return null;
			time += Time.deltaTime;
		}
		// The color is set to full so the screen is wholly covered when the load happens, even
		// when the last frame's alpha fell short of 1.
		fade.color = color;
		Application.LoadLevel (scene);
		// Waiting one frame lets the load finish before the fade-out begins.
		yield return null;
		//だんだん明るく
		time = 0;
		while (time < interval) {
			fade.color = new Color (color.r, color.g, color.b, 1f - time / interval);
			yield return null;
			time += Time.deltaTime;
		}
		fade.gameObject.SetActive (false);
		isFading = false;
	}
}
