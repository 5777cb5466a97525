/*
 * Operates an auto-attacking helper tied to a boss health slider. It is disabled when the saved
 * player3lv is 0 or its quest flag is set; otherwise it loops attacks until the slider hits 0.
 * Each attack spawns a charge effect, lunges left and deals a random hit near the saved base. It
 * adds a twentieth of the hit to saved experience and floats a fading white number. damageText
 * passes the current text to the ValueChange fade.
 */
using UnityEngine;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine.UI;

public class p3Script : MonoBehaviour {
	public GameObject effect;
	public GameObject chargeEffect;
	public Slider bossSlider;
	public Transform areaTopLeft;
	public Transform areaBottomRight;
	public Font font;
	public GameObject canvasObject;
	/// <summary>
	/// Only x and y survive in this Vector2, so the snap back writes z as 0.
	/// </summary>
	Vector2 player3def;
	BigInteger playerDamage;

	/// <summary>
	/// From -1, the first Update with saikiFlg false reaches 0 and relaunches immediately; further
	/// checks fall every 60 frames.
	/// </summary>
	int checkCounter = -1;
	Text damageText;
	Outline damageOutline;

	bool saikiFlg;
	// Use this for initialization
	void Start () {
		player3def = gameObject.transform.position;
		playerDamage=new BigInteger(PlayerPrefs.GetString("player3damage","0"));
		if(PlayerPrefs.GetInt("player3lv",0)==0 || CommonScript.p3questFlg){
			gameObject.SetActive(false);
		}
		else{
			saikiFlg=true;
			StartCoroutine(playerAttack());
		}
	}

	void Update(){
		if(!saikiFlg){
			checkCounter++;
			checkCounter%=60;
			if(checkCounter==0 && gameObject.activeSelf){
				StartCoroutine(playerAttack());
				saikiFlg=true;
			}
		}
	}

	IEnumerator playerAttack(){		
		// Evaluated between attacks only; reaching exactly 0 ends the loop for good, as saikiFlg
		// is never cleared.
		while(bossSlider.value!=0){
			yield return new WaitForSeconds(Random.Range(0.1f,1.5f));
			
			Instantiate(chargeEffect,gameObject.transform.position,Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveBy(gameObject,iTween.Hash("x",-1,"time",0.2f,"easetype",iTween.EaseType.linear));			
			Instantiate(effect);
			// This 0.22 s wait covers the 0.2 s lunge, then the position is restored.
			yield return new WaitForSeconds(0.22f);
			gameObject.transform.position=player3def;
			
			BigInteger playerAttackDamage=0;
			// Picks 0 or 1 and a divisor of 5 to 49: base 4900 with divisor 49 yields 5000 or
			// 4800. A base under 5 divides to 0, giving exactly the base.
			switch(Random.Range(0,2)){
			case 0:
				playerAttackDamage=playerDamage+playerDamage/Random.Range(5,50);
				break;
			case 1:
				playerAttackDamage=playerDamage-playerDamage/Random.Range(5,50);
				break;
			}
			
			
			bossSlider.value-=CookieCllikerScript.tekiHpMinusDamege(playerAttackDamage);
			// Saved experience rises by the hit over 20, truncated, so 5000 adds 250.
			PlayerPrefs.SetString("expSum",(new BigInteger(PlayerPrefs.GetString("expSum","0"))+playerAttackDamage/20).ToString());
			if(PlayerPrefs.GetInt("bgmStop",0)==0){
				GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
			}
			GameObject damage1TextObject = new GameObject();
			damage1TextObject.AddComponent<Text> ();
			damage1TextObject.AddComponent<Outline> ();
			
			damage1TextObject.transform.SetParent (canvasObject.transform, false);
			// Random x and y inside the marker rectangle, with z from the bottom-right marker.
			damage1TextObject.transform.position=new Vector3(Random.Range(areaTopLeft.position.x, areaBottomRight.position.x),Random.Range(areaBottomRight.position.y, areaTopLeft.position.y) , areaBottomRight.position.z);
			damageText=damage1TextObject.GetComponent<Text>();
			damageText.text=CookieCllikerScript.toJPUnit(playerAttackDamage);
			damageText.font=font;
			damageText.rectTransform.sizeDelta = new Vector2(1000, 200);
			damageText.color=Color.white     ;
			damageText.fontSize=25;
			damageText.alignment=TextAnchor.MiddleCenter;
			damageOutline=damage1TextObject.GetComponent<Outline>();
			damageOutline.effectColor=Color.black;
			iTween.MoveBy(damage1TextObject,iTween.Hash("y",0.5f,"time",0.5f));
			// Sends ValueChange to this object with alpha easing from 1 to 0 over 0.5 s.
			iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"time",0.5f, "onupdate", "ValueChange"));
			
			// The text is removed after 0.8 s; each attack lasts about 1.62 to 3.02 s.
			yield return new WaitForSeconds(0.8f);
			Destroy(damage1TextObject);	
			
		}		
	}
	/// <summary>
	/// Changes only the alpha of the damage text created last.
	/// </summary>
	void ValueChange(float value){
		damageText.color=new Color(damageText.color.r,damageText.color.g,damageText.color.b,value);
	}
}
