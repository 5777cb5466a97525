/*
 * Fades the object's AudioSource once the shared static endFlg is set, lowering the volume by 1
 * every two seconds; Start clears the flag and stops the music when bgmStop is non-zero.
 */
using UnityEngine;

/// <summary>
/// 各シーンのBGM。敵を倒したとき(endFlg)に約2秒でフェードアウトする。サウンドOFFならBGMを止めたままにする。
/// </summary>
public class BGMFadeoutScript : MonoBehaviour {
	public static bool endFlg;

	AudioSource bgm;

	void Start () {
		endFlg = false;
		bgm = GetComponent<AudioSource> ();
		if(PlayerPrefs.GetInt ("bgmStop", 0) != 0){
			bgm.Stop ();
		}
	}

	void Update () {
		if(endFlg && bgm.volume > 0){
			bgm.volume -= Time.deltaTime / 2f;
		}
	}
}
