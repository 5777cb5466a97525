/*
 * Runs a click-through tutorial. A coroutine waits two seconds, spawns the speech UI and shows the
 * first line. After that, each mouse click in Update shows the next line, plays the attached
 * AudioSource clip once and tints scene sprites to point at parts of the screen. count is the only
 * step pointer; at 12 the code writes a PlayerPrefs flag and fades to mainScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour {
	public GameObject fukidasi;
	public GameObject menu;

	/// <summary>
	/// Assigned in the coroutine only after the prefabs exist, and null until then, which is why
	/// Update waits for kaisiFlg.
	/// </summary>
	Text tText;
	/// <summary>
	/// Set as the coroutine's last step, so clicks during the first two seconds are ignored.
	/// </summary>
	bool kaisiFlg;

	Vector3 aTapPoint;

	/// <summary>
	/// Starts at 1 because the coroutine already shows the greeting. Each click from 1 to 11 raises
	/// it by one, so the twelfth click reaches the scene change.
	/// </summary>
	int count = 1;

	void Start () {
		StartCoroutine(tutorial());
	}

	void Update () {
		if (kaisiFlg && Input.GetMouseButtonDown(0)) {
			aTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D aCollider2d = Physics2D.OverlapPoint(aTapPoint);
			if (aCollider2d) { // Hit check
				GameObject tapobj = aCollider2d.transform.gameObject;
				if (tapobj.name == "BGMbutton") {
				}
			}
			switch (count) {
			case 0:
				count++;
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip );
				break;
			case 1:
				count++;
				tText.text = "突然だけど、守矢神社に\n招かれざる客がたくさん来たの。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 2:
				count++;
				tText.text = "荒らされるのも嫌だから、\n全員追っ払ってしまいましょう。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 3:
				count++;
				tText.text = "では、さっそくだけど\n簡単に操作説明をしますね。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 4:
				count++;
				// Sprites are found by name, so these objects must be active in the scene, or Find
				// returns null and GetComponent throws. Cyan marks the area being explained, and a
				// later step resets it to white.
				GameObject.Find ("battle").GetComponent<SpriteRenderer>().color = Color.cyan;
				tText.text = "今見ているのは戦闘画面。\n右側に敵がいますね。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 5:
				count++;
				// Finds the enemy by the name Unity gives a spawned copy of the enemy(1) prefab.
				GameObject.Find ("enemy(1)(Clone)").GetComponent<SpriteRenderer>().color = Color.red;
				tText.text = "敵をタップするとダメージを\n与えられ、経験値が入るの。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 6:
				GameObject.Find ("battle").GetComponent<SpriteRenderer>().color = Color.white;
				GameObject.Find ("enemy(1)(Clone)").GetComponent<SpriteRenderer>().color = Color.white;
				GameObject.Find ("levelUp").GetComponent<SpriteRenderer> ().color = Color.cyan;
				count++;
				tText.text = "タップをしなくても、\nレベルアップ画面から山の住民を\nレベルアップすれば";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 7:
				count++;
				tText.text = "山の住民達が自動的に\n戦いだしてくれるのです。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 8:
				count++;
				tText.text = "放っておいても経験値が\n溜まっていくので、\nのんびりと見守りましょう。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 9:
				GameObject.Find ("levelUp").GetComponent<SpriteRenderer> ().color = Color.white;
				GameObject.Find ("quest").GetComponent<SpriteRenderer> ().color = Color.cyan;
				count++;
				tText.text = "修行をすればもっと効率よく\n経験値が貯まるの。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 10:
				GameObject.Find ("quest").GetComponent<SpriteRenderer> ().color = Color.white;
				GameObject.Find ("zukan").GetComponent<SpriteRenderer> ().color = Color.cyan;
				count++;
				tText.text = "詳しい説明はオプション→ヘルプから見れますわ。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 11:
				count++;
				GameObject.Find ("zukan").GetComponent<SpriteRenderer> ().color = Color.white;
				tText.text = "それじゃ、守矢神社の\n平和の為に\n頑張りましょう。";
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
				break;
			case 12:
				// Writes 1 under the tutorial key, then asks FadeManager to load mainScene with a
				// two-second fade to black. count is not advanced here.
				PlayerPrefs.SetInt ("tutorial", 1);
				FadeManager.Instance.LoadLevel ("mainScene", 2f, Color.black);
				break;
			default:
				break;
			}
		}
	}

	IEnumerator tutorial()
	{
		yield return new WaitForSeconds(2f);
		GameObject f = Instantiate (fukidasi);
		// false keeps the prefab's local position and scale under the Canvas instead of keeping
		// its world placement.
		f.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		Instantiate (menu);

		// Looked up only after both prefabs are spawned, so a tutorialText inside either one can
		// be found.
		tText = GameObject.Find ("tutorialText").GetComponent<Text>();
		tText.text = "待ってましたよ。";

		kaisiFlg = true;
	}
}
