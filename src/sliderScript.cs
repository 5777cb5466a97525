/*
 * Drives the boss enemy. Awake picks its sprite, and Start computes tap damage from the saved
 * player damages, sets the HP slider's maximum from the enemy number and restores a saved slider
 * value. Update applies tap damage and reacts to any drop in the slider, including hits from other
 * scripts. It also saves the value every 60 frames and starts tekiDead once the slider reaches 0.
 * tekiDead advances the saved enemy number, plays the defeat sequence and reloads mainScene
 * through FadeManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class sliderScript : MonoBehaviour {

	public GameObject hanafubukiEfffect;

	//ダメージ表示座標
	private GameObject canvasObject;
	private Transform areaTopLeft;
	private Transform areaBottomRight;

	public Font font;

	//ダメージ表示オブジェクト
	private Text damageText;

	//スライダーオブジェクト
	private Slider _slider;

	/// <summary>
	/// Set when the defeat sequence starts, so tekiDead runs once even though the slider stays at
	/// 0.
	/// </summary>
	private bool endFlg;

	//ダメージ
	private BigInteger tapdamage = 0;

	private SpriteRenderer hana;
	private SpriteRenderer _spriteRender;

	private Vector3 aTapPoint;

	/// <summary>
	/// Slider value at the last damage reaction; comparing against it detects damage from any
	/// source, not only taps.
	/// </summary>
	private float valueOld;

	/// <summary>
	/// True for 0.5 s after a damage reaction, limiting reactions to one per half second.
	/// </summary>
	private bool damageFlg;

	/// <summary>
	/// Starts at -1, so the first Update already saves the slider.
	/// </summary>
	private int checkCounter = -1;

	public AudioClip clearSe;

	//SpriteRenderの読み込み
	public Sprite[] enemys;

	// Use this for initialization
	void Awake () {
		// Modulo 84 wraps the enemy number, e.g. tekiNum 85 shows enemys[1]; every index from 0 to
		// 83 can therefore be requested.
		GetComponent<SpriteRenderer> ().sprite = enemys [PlayerPrefs.GetInt ("tekiNum", 0) % 84];
	}
	void Start () {
		//修行中の表示非表示処理
		if(PlayerPrefs.GetInt ("bai", 0) != 1){
			//倍速期間外のとき(倍速ボタンを非表示にする)
			GameObject.Find ("bai").SetActive (false);
		}else{
			//倍速状態のとき(倍速ボタンを倍速時刻表示にする)
			GameObject.Find ("baiText").GetComponent<Text> ().text = "倍速";
		}

		//プレイヤーのダメージを読み込み
		for(int i=1;i<=10;i++){
			// Missing keys default to "0", so players without saved damage add nothing.
			tapdamage += new BigInteger(PlayerPrefs.GetString ("player"+i+"damage","0"));
		}

		//タップのダメージ指定
		tapdamage = (tapdamage / 20);
		// The division gives 0 when the total is under 20, so tap damage is raised to at least 1;
		// e.g. a total of 30 gives 1.
		if(tapdamage == 0){
			tapdamage = 1;
		}
		print ("tapdamage="+tapdamage);

		//ダメージ表示の座標指定
		areaTopLeft = GameObject.Find ("TopLeft").transform;
		areaBottomRight = GameObject.Find ("BottomLeft").transform;
		canvasObject = GameObject.Find ("DamageCanvas");

		//スライダー取得
		_slider = GameObject.Find ("BossSlider").GetComponent<Slider> ();

		_spriteRender = gameObject.GetComponent<SpriteRenderer> ();

		//体力決定
		BigInteger tapHp = 1000;
		// HP starts at 1000 and is multiplied once per earlier enemy: x2 below index 50, x3 for
		// 50–59, x5 for 60–69, x7 for 70–79, then x11; e.g. tekiNum 2 gives 1000*2*2 = 4000.
		for (int i = 0; i < PlayerPrefs.GetInt ("tekiNum", 0); i++) {
			if(i >= 80){
				tapHp = tapHp * 11;
			}else if(i >= 70){
				tapHp = tapHp * 7;
			}else if(i >= 60){
				tapHp = tapHp * 5;
			}else if(i >= 50){
				tapHp = tapHp * 3;
			}else{
				tapHp = tapHp * 2;
			}
		}
		print ("HP:"+tapHp);
		print ("敵No."+PlayerPrefs.GetInt("tekiNum",0));
		//スライダー最大値に代入
		_slider.maxValue = CookieCllikerScript.tekiHp(tapHp);

		//保存データ確認
		//まだキラキラしてないとき
		if(PlayerPrefs.GetString ("slider", "0") == "0"){
			//スライダーにＨＰを代入
			_slider.value = CookieCllikerScript.tekiHp(tapHp);
		}else{
			//キラキラしていたら現在値にセット
			_slider.value = float.Parse(PlayerPrefs.GetString ("slider", "0"));
		}
		// Starting from the loaded value keeps the first Update from treating the load as damage.
		// A saved "0" from a defeat reads the same as no save, so that enemy restarts at full HP.
		valueOld = _slider.value;
	}

	void Update () {
		//クリック処理
		if(_slider.value != 0){//スライダーHPが０になったらクリック処理を行わない
			// Only the press frame counts, so holding the button deals damage once.
			if(Input.GetMouseButtonDown(0)){
				//タップ座標取得
				aTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// OverlapPoint returns one collider at the tap; damage applies only when that
				// object's name equals this object's name.
				Collider2D aCollider2d = Physics2D.OverlapPoint(aTapPoint);
				//取得確認
				if (aCollider2d) {
					//当たり判定にあるものを取得
					GameObject hitObject = aCollider2d.transform.gameObject;
					//名前確認
					if(hitObject.name == gameObject.name){
						//ダメージ処理
						_slider.value -= CookieCllikerScript.tekiHpMinusDamege(tapdamage);
						//SE
						if(PlayerPrefs.GetInt ("bgmStop", 0) == 0) {
							GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
						}
						//経験値を与える
						if((tapdamage/20) == 0){
							// Experience is tapdamage/20 by integer division, but never less than
							// 1 per tap; e.g. tapdamage 50 adds 2.
							PlayerPrefs.SetString ("expSum", ((new BigInteger(PlayerPrefs.GetString ("expSum", "0"))) + (1)).ToString ());
						}else{
							PlayerPrefs.SetString ("expSum", ((new BigInteger(PlayerPrefs.GetString ("expSum", "0"))) + (tapdamage / 20)).ToString ());
						}
						//ダメージ表示処理
						StartCoroutine (damageTextRender ());
					}
				}
			}
		}

		//ダメージを受けたとき
		if(valueOld != _slider.value && !damageFlg){
			damageFlg = true;
			//小さくなったり戻したりする処理
			StartCoroutine(damageFlgChange());
			// Enemy numbers 6 and 14 skip the scale shake but still go through the cooldown.
			if (PlayerPrefs.GetInt ("tekiNum", 0) == 6 || PlayerPrefs.GetInt ("tekiNum", 0) == 14) {
				
			} else {
				iTween.ShakeScale (gameObject,iTween.Hash("x",1 ,"y",1 ,"time",0.5f));
			}
			// valueOld changes only when a reaction fires, so a drop during the cooldown triggers
			// another reaction once the cooldown ends.
			valueOld = _slider.value;
		}

		checkCounter++;
		checkCounter %= 60;
		// Saved every 60 frames with the round-trip format, so float.Parse reads back the same value.
		if(checkCounter == 0){
			//sliderの値を保存
			PlayerPrefs.SetString ("slider", _slider.value.ToString ("R"));
		}

		//倒したら
		if(_slider.value == 0 && !endFlg){

			TransitionScript.transionFlg = false;

			//倒したときの処理
			StartCoroutine (tekiDead());
			endFlg = true;
		}
	}

	//やっつけたとき
	private IEnumerator tekiDead(){
		//次の敵に変わるアイテムの追加
		PlayerPrefs.SetInt ("tekiNum", PlayerPrefs.GetInt ("tekiNum", 0) + 1);
		// Reaching enemy 84 sets bai to 1, which Start reads to keep the bai button and label it
		// instead of hiding it.
		if(PlayerPrefs.GetInt ("tekiNum", 0) == 84){
			PlayerPrefs.SetInt ("bai", 1);
		}
		//HPフレームを消す
		GameObject.Find ("BossHPFrame").SetActive (false);
		//sliderを保存
		PlayerPrefs.SetString ("slider", "0");

		//少し揺らして、じゃ～んってするやつ
		iTween.ShakePosition (gameObject, iTween.Hash("x",-2 ,"time",2f));
		// Fades this sprite's alpha from 1 to 0 over 2 s by calling ValueChange by name.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,  "to", 0, "time", 2f,  "onupdate", "ValueChange"));

		BGMFadeoutScript.endFlg = true;
		//しゃ～んSE
		yield return new WaitForSeconds (2.05f);

		if(PlayerPrefs.GetInt ("bgmStop", 0) == 0) {
			// Volume and pitch are changed on this object's AudioSource itself, not only for this
			// clip.
			GetComponent<AudioSource> ().volume = 1;
			GetComponent<AudioSource> ().pitch = 1.2f;
			GetComponent<AudioSource> ().PlayOneShot (clearSe);
		}
		//演出エフェクトの席
		Instantiate (hanafubukiEfffect);

		// Each p1–p10 object found is moved to (0, 0.9) over 1.5 s with its own easing; objects
		// not found are skipped.
		if(GameObject.Find ("p1") != null){
			iTween.MoveTo(GameObject.Find ("p1"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.linear));
		}if(GameObject.Find ("p2") != null){
			iTween.MoveTo(GameObject.Find ("p2"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeOutBack));
		}if(GameObject.Find ("p3") != null){
			iTween.MoveTo(GameObject.Find ("p3"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeInCirc));
		}if(GameObject.Find ("p4") != null){
			iTween.MoveTo(GameObject.Find ("p4"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeOutQuart));
		}if(GameObject.Find ("p5") != null){
			iTween.MoveTo(GameObject.Find ("p5"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeInCubic));
		}if(GameObject.Find ("p6") != null){
			iTween.MoveTo(GameObject.Find ("p6"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeOutSine));
		}if(GameObject.Find ("p7") != null){
			iTween.MoveTo(GameObject.Find ("p7"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeOutExpo));
		}if(GameObject.Find ("p8") != null){
			iTween.MoveTo(GameObject.Find ("p8"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeInQuad));
		}if(GameObject.Find ("p9") != null){
			iTween.MoveTo(GameObject.Find ("p9"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeOutQuad));
		}if(GameObject.Find ("p10") != null){
			iTween.MoveTo(GameObject.Find ("p10"), 
				iTween.Hash("x",0 ,"y",0.9f,"time",1.5f,"easetype", iTween.EaseType.easeInOutBounce));
		}
			
		yield return new WaitForSeconds (1.5f);

		// After the 1.5 s move ends, every p object found is made fully transparent.
		for(int i = 1; i<=10; i++){
			if(GameObject.Find ("p"+i) != null){
				GameObject.Find ("p"+i).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
			}
		}

		yield return new WaitForSeconds (1.5f);

		//リセット(メインにこのスクリプトで変数のとこにトリガー引いた)
		FadeManager.Instance.LoadLevel ("mainScene",1.0f,Color.black);
	}
	/// <summary>
	/// Called by name from tekiDead's ValueTo to fade the enemy sprite's alpha.
	/// </summary>
	void ValueChange(float value){
		_spriteRender.color = new Color (_spriteRender.color.r, _spriteRender.color.g, _spriteRender.color.b, value);
	}

	// ダメージフラグを戻す
	private IEnumerator damageFlgChange(){
		yield return new WaitForSeconds (0.5f);
		// Clears the flag so Update can react to the next slider drop.
		damageFlg = false;
	}

	//ダメージ表示の処理
	IEnumerator damageTextRender(){
		//ダメージ表示の座標指定
		GameObject damage1TextObject = new GameObject();
		damage1TextObject.AddComponent<Text>();
		damage1TextObject.AddComponent<Outline>();

		damage1TextObject.transform.SetParent(canvasObject.transform,false);
		// Random point inside the rectangle spanned by TopLeft and BottomLeft, at BottomLeft's z.
		damage1TextObject.transform.position = new Vector3(Random.Range(areaTopLeft.position.x,areaBottomRight.position.x),Random.Range(areaBottomRight.position.y,areaTopLeft.position.y),areaBottomRight.position.z);
		damageText = damage1TextObject.GetComponent<Text>();
		damageText.text = CookieCllikerScript.toJPUnit(tapdamage);

		damageText.font = font;
		damageText.rectTransform.sizeDelta = new Vector2(1000,200);
		damageText.color = Color.white;
		damageText.fontSize = 25;
		damageText.alignment = TextAnchor.MiddleCenter;
		Outline damageOutline = damage1TextObject.GetComponent<Outline>();
		damageOutline.effectColor = Color.black;

		//上に動かす
		iTween.MoveBy(damage1TextObject, iTween.Hash("y",0.5f,"time", .5f));
		//だんだん消す
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,  "to", 0, "time", .5f,  "onupdate", "ValueChange2"));
		//ダメージ表示時間
		yield return new WaitForSeconds(0.55f);
		// Destroyed after 0.55 s, just after the 0.5 s rise and fade end.
		Destroy(damage1TextObject);
	}
	//Textの透明度設定
	void ValueChange2(float value){
		// damageText holds the most recently created text, so after overlapping taps every running
		// fade acts on the newest one.
		damageText.color = new Color (damageText.color.r, damageText.color.g, damageText.color.b, value);
	}
}
