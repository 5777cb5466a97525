/*
 * Runs an automatic attacker against the boss HP slider. Start either deactivates the object or
 * launches the playerAttack coroutine, and Update starts that coroutine later if Start did not.
 * Each loop pass plays charge and attack effects, lunges and returns, subtracts a randomized
 * damage from the slider and adds experience. It then shows a floating damage number that
 * ValueChange fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;

public class p9Script : MonoBehaviour {

	/// <summary>
	/// Resting position captured in Start; restoring it after every lunge keeps repeated MoveBy
	/// calls from drifting.
	/// </summary>
	private Vector2 player9def;
	private BigInteger playerDamage;  

	public GameObject effect;
	public GameObject chargeEffect;
	private int checkCounter = -1;

	public Slider bossSlider;

	//ダメージ表示オブジェクト
	private Text damageText;
	private Outline damageOutline;

	//ダメージ表示座標
	public Transform areaTopLeft;
	public Transform areaBottomRight;
	public Font font;
	public GameObject canvasObject;

	/// <summary>
	/// True once an attack coroutine has been started, which keeps Update from starting a second
	/// one.
	/// </summary>
	private bool saikiFlg;

	// Use this for initialization
	void Start () {
		player9def = gameObject.transform.position;
		playerDamage = new BigInteger(PlayerPrefs.GetString("player9damage","0"));
		// A saved level of 0 or the quest flag deactivates the object, so no attack starts.
		if(PlayerPrefs.GetInt ("player9lv", 0) == 0 || CommonScript.p9questFlg){
			gameObject.SetActive (false);
		}else{
			saikiFlg = true;
			StartCoroutine (playerAttack ());
		}
	}

	void Update () {
		if(!saikiFlg){
			checkCounter++;
			checkCounter %= 60;
			// Checked once every 60 frames, and only while the object is active.
			if(checkCounter == 0 && gameObject.activeSelf ){
				StartCoroutine (playerAttack ());
				saikiFlg = true;
			}
		}
	}

	private IEnumerator playerAttack(){
		// The comparison is exact, so the loop ends only when the slider value is exactly 0.
		while(bossSlider.value != 0){
			//ランダム時間待ち
			yield return new WaitForSeconds(Random.Range(0.1f, 1.5f));
			//エフェクト(チャージ中)再生
			Instantiate (chargeEffect, gameObject.transform.position, Quaternion.identity);
			//チャージ中時間待ち
			yield return new WaitForSeconds(0.5f);
			//プレイヤーを動かす
			iTween.MoveBy(gameObject, iTween.Hash("x",-1,"time", .2f,"easetype", iTween.EaseType.linear));
			//エフェクト(攻撃)再生
			Instantiate (effect);
			//移動中時間待ち
			yield return new WaitForSeconds(0.22f);
			//プレイヤーを戻す
			gameObject.transform.position = player9def;
			//プレイヤー戻る時間待ち
			yield return new WaitForSeconds(0.1f);

			BigInteger playerAttackDamage = 0;
			// Random.Range with ints excludes the max, so this picks 0 or 1 and the divisor is 5
			// to 49; e.g. playerDamage 1000 with divisor 10 gives 1100 or 900.
			switch(Random.Range(0, 2))
			{
				case 0: playerAttackDamage = playerDamage + (playerDamage / Random.Range(5, 50));
				break;
				case 1: playerAttackDamage = playerDamage - (playerDamage / Random.Range(5, 50));
				break;
			}

			//ダメージ減算
			bossSlider.value -= CookieCllikerScript.tekiHpMinusDamege(playerAttackDamage);

			// Experience grows by damage/20 with integer division, so hits under 20 add nothing.
			PlayerPrefs.SetString ("expSum", ((new BigInteger(PlayerPrefs.GetString ("expSum", "0"))) + ((playerAttackDamage) / 20)).ToString ());

			//SE
			if(PlayerPrefs.GetInt ("bgmStop", 0) == 0) {
				GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
			}

			//ダメージ表示
			GameObject damage1TextObject = new GameObject();
			damage1TextObject.AddComponent<Text>();
			damage1TextObject.AddComponent<Outline>();

			damage1TextObject.transform.SetParent(canvasObject.transform,false);
			damage1TextObject.transform.position = new Vector3(Random.Range(areaTopLeft.position.x,areaBottomRight.position.x),Random.Range(areaBottomRight.position.y,areaTopLeft.position.y),areaBottomRight.position.z);
			damageText = damage1TextObject.GetComponent<Text>();
			damageText.text = CookieCllikerScript.toJPUnit(playerAttackDamage);

			damageText.font = font;
			damageText.rectTransform.sizeDelta = new Vector2(1000,200);
			damageText.color = Color.cyan;
			damageText.fontSize = 25;
			damageText.alignment = TextAnchor.MiddleCenter;
			damageOutline = damage1TextObject.GetComponent<Outline>();
			damageOutline.effectColor = Color.black;
			//上に動かす
			iTween.MoveBy(damage1TextObject, iTween.Hash("y",0.5f,"time", .5f));
			//だんだん消す
			iTween.ValueTo(gameObject, iTween.Hash("from", 1,  "to", 0, "time", .5f,  "onupdate", "ValueChange"));
			//ダメージ表示時間
			yield return new WaitForSeconds(0.8f);
			Destroy(damage1TextObject);
		}
	}

	//Textの透明度設定
	void ValueChange(float value){
		// Called by name from the ValueTo above as the value falls from 1 to 0, fading the latest
		// damage text's alpha.
		damageText.color = new Color (damageText.color.r, damageText.color.g, damageText.color.b, value);
	}
}
