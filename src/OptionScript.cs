/*
 * Runs an options screen. On Start it shows a banner ad once per process (later visits only reveal
 * the existing banner), sets the sound and effect labels from saved PlayerPrefs, and sums the
 * saved levels of ten characters. Update turns each mouse-down into a 2D physics hit test and
 * branches on the hit GameObject's name to toggle settings, post a score message, swap help
 * canvases or open a wall ad. The label text doubles as the current setting, so Start must set it
 * before any toggle compares against it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionScript : MonoBehaviour
{
	private Vector3 aTapPoint;
	private int lv = 0;
	public GameObject canvas1,canvas2,canvas3,canvas4;
	/// <summary>
	/// Static so it survives scene reloads: the first Start registers and shows the banner, and
	/// later instances only make it visible again.
	/// </summary>
	private static bool adFlg =  false;
	private string urls = "https://play.google.com/store/apps/details?id=com.example.shootinggame";
	/* adView一意キー */
	private static int adViewId = 100;

	/* image.pngのパスを取得する */
	private string imagePath{
		get { return Application.persistentDataPath + "/image.png"; } 
	}


	void Start ()
	{
		if(!adFlg) {
			IMobileSdkAdsUnityPlugin.registerInline ("YOUR_PUBLISHER_ID", "YOUR_MEDIA_ID", "YOUR_SPOT_ID");
			IMobileSdkAdsUnityPlugin.start ("YOUR_SPOT_ID");

			IMobileIconParams param = new IMobileIconParams();
			param.iconNumber = 2;  

			// show returns the view id that setVisibility and OnDestroy use afterwards, replacing
			// the initial 100.
			adViewId = IMobileSdkAdsUnityPlugin.show("YOUR_SPOT_ID",IMobileSdkAdsUnityPlugin.AdType.Banner,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom,param);

			adFlg = true;
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId, true);
		}
	




		//BGMがStopになっていたら
		if( PlayerPrefs.GetInt("bgmStop",0) != 0 ) {
			// Only a nonzero bgmStop rewrites the label; otherwise it keeps the scene's text,
			// which Update compares against the ON text.
			GameObject.Find ("bgmText").GetComponent<Text> ().text = "サウンド OFF";
		}
		// effectFlg defaults to 1; values 1, 2 and 3 map to the three effect labels, and any other
		// value leaves the label untouched.
		if(PlayerPrefs.GetInt("effectFlg",1) == 1) {
			GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　大";
		} else if( PlayerPrefs.GetInt("effectFlg",1) == 2) {
			GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　中";
		} else if( PlayerPrefs.GetInt("effectFlg",1) == 3) {
			GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　小";
		}
			

		//各キャラクターのレベルを足し合わせた総レベル
		for (int i = 1; i <= 10; i++) {
			// lv starts at 0 and missing keys count as 0, so levels 3 and 5 with the other eight
			// unset give 8.
			lv += PlayerPrefs.GetInt ("player" + i + "lv", 0);
		}
		GameObject.Find ("toubatuNum").GetComponent<Text> ().text = "現在の討伐数："+ PlayerPrefs.GetInt ("tekiNum", 0);
	}
	

	void Update ()
	{
		if (Input.GetMouseButtonDown(0) )	{
			//クリックした座標を取得
			aTapPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//クリックしているゲームオブジェクトがあるか
			Collider2D collition = Physics2D.OverlapPoint(aTapPoint);

			// OverlapPoint yields at most one collider; with none under the tap the click is
			// ignored.
			if (collition) {
				GameObject gameObj = collition.transform.gameObject;

				if (gameObj.name == "BGMbutton") {
				//もしBGMが再生中だったら
				if (GameObject.Find ("bgmText").GetComponent<Text> ().text == "サウンド ON") {
					GameObject.Find ("bgmText").GetComponent<Text> ().text = "サウンド OFF";
					GameObject.Find ("BGM").GetComponent<AudioSource> ().Stop ();
					PlayerPrefs.SetInt ("bgmStop", 1);
				} else {
					GameObject.Find ("bgmText").GetComponent<Text> ().text = "サウンド ON";
					GameObject.Find ("BGM").GetComponent<AudioSource> ().Play ();
					PlayerPrefs.SetInt ("bgmStop", 0);
				}
				} else if (gameObj.name == "Effectbutton") {
				 // Cycles the label through its three texts in order, saving 2, 3 and back to 1,
				 // the same values Start reads.
				 if (GameObject.Find ("effectText").GetComponent<Text> ().text == "エフェクト　大") {
						GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　中";
						PlayerPrefs.SetInt ("effectFlg", 2);
					} else if (GameObject.Find ("effectText").GetComponent<Text> ().text == "エフェクト　中") {
						GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　小";
						PlayerPrefs.SetInt ("effectFlg", 3);
					} else {
						GameObject.Find ("effectText").GetComponent<Text> ().text = "エフェクト　大";
						PlayerPrefs.SetInt ("effectFlg", 1);
					}
				
				} else if (gameObj.name == "TwitterLogo_#55acee") {
					// Both share buttons post the total level and the saved tekiNum with the store
					// link and the image path under persistentDataPath.
					SocialConnector.PostMessage (SocialConnector.ServiceType.Twitter,"現在の総レベル:"+lv+",倒した敵の数:"+ PlayerPrefs.GetInt ("tekiNum", 0)+"まで到達しましたっ！！ #東方風防録 " ,urls, imagePath);
				} else if (gameObj.name == "LINE_icon02") {
					SocialConnector.PostMessage (SocialConnector.ServiceType.LINE,"現在の総レベル:"+lv+",倒した敵の数:"+ PlayerPrefs.GetInt ("tekiNum", 0)+"まで到達しましたっ！！ " ,urls, imagePath);
				} else if (gameObj.name == "HELP") {
					// Hides the banner and replaces the first page, whether the scene's own
					// Canvas1 or a clone made by a back press, with a clone of canvas2.
					IMobileSdkAdsUnityPlugin.setVisibility(adViewId, false);
					if (GameObject.Find ("Canvas1") != null) {
						Destroy (GameObject.Find ("Canvas1"));
					}
					else {
						Destroy (GameObject.Find ("Canvas1(Clone)"));
					}
					Instantiate (canvas2);

				} else if (gameObj.name == "modoru1") {
					// Back and next buttons each destroy the current page by its "(Clone)" name
					// and instantiate the neighbouring prefab, so page names must be the prefab
					// name plus "(Clone)".
					Destroy (GameObject.Find ("Canvas2(Clone)"));
					Instantiate (canvas1);
				} else if (gameObj.name == "modoru2") {
					Destroy (GameObject.Find ("Canvas3(Clone)"));
					Instantiate (canvas2);
				} else if (gameObj.name == "modoru3") {
					Destroy (GameObject.Find ("Canvas4(Clone)"));
					Instantiate (canvas3);
				} else if (gameObj.name == "next3") {
					Destroy (GameObject.Find ("Canvas2(Clone)"));
					Instantiate (canvas3);
				} else if (gameObj.name == "next4") {
					Destroy (GameObject.Find ("Canvas3(Clone)"));
					Instantiate (canvas4);
				} else if (gameObj.name == "osusume") {
					ShowAdfurikunWallAd ();
					return;
				}
			}
		}

	}

	/* 表示されたゲームオブジェクト上でAdViewを利用する場合は、OnDestroyで非表示処理を呼ぶ */
	private void OnDestroy() {
		// 100 is the initial value, so the banner is hidden only after show has replaced it with a
		// returned id.
		if (adViewId != 100) {
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId, false);
		}
	}

	/* 
	 * ボタンをタッチしたときの処理 
	 * (AdfurikunUtilityのアイコンリストクリック イベントでgameObjectを渡すように)
	 */
	private void ShowAdfurikunWallAd(){
		// Both the object and its component are checked, so without an AdfurikunUtility in the
		// scene the button does nothing.
		GameObject adfurikunUtilObj = GameObject.Find("AdfurikunUtility");
		if(adfurikunUtilObj != null) {
			AdfurikunUtility adfurikunUtil = adfurikunUtilObj.GetComponent<AdfurikunUtility>();
			if(adfurikunUtil != null) {
				adfurikunUtil.showWallAd(this.gameObject);
			}
		}
	}
}
