/*
 * Runs one automatic attacker against a boss. Start loads its saved damage, then either hides the
 * object or starts the attack coroutine, and Update starts that coroutine if the object becomes
 * active later. Each pass of the loop charges, lunges, rolls a hit near the saved damage, lowers
 * the boss slider, adds experience to the saved total and shows a number that rises and fades. The
 * coroutine and ValueChange share damageText, which points at the newest number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class p4Script : MonoBehaviour {
    public  GameObject effect, chargeEffect, canvasObject;
    public Slider bossSlider;
    public Transform areaTopLeft, areaBottomRight;
    public Font font;
    private Vector2 player4def;
    private BigInteger playerDamage;
    private Text damageText;
    /// <summary>
    /// Starting at -1 lets the first Update reach 0 at once, so the attack begins without a
    /// 60-frame wait.
    /// </summary>
    private int checkCounter=-1;
    private Outline damageOutline;
    private bool saikiFlg;

	void Start () {
        this.player4def = this.gameObject.transform.position;
        // The damage is stored as a decimal string so it can exceed fixed-size integers, and a
        // missing key gives zero.
        this.playerDamage = new BigInteger(PlayerPrefs.GetString("player4damage","0"));
        if (PlayerPrefs.GetInt("player4lv", 0) == 0 || CommonScript.p4questFlg) gameObject.SetActive(false);
        else
        {
            this.saikiFlg = true;
            StartCoroutine(playerAttack());
        }
	}

    void Update() {
        // Nothing in this class clears the flag once it is set, so Update starts at most one loop.
        if (saikiFlg)
        {
            return;
        }
        else
        {
            this.checkCounter++;
            this.checkCounter = this.checkCounter % 60;
            if (checkCounter == 0 && this.gameObject.activeSelf)
            {
                StartCoroutine(playerAttack());
                this.saikiFlg = true;
            }
        }
    }

    IEnumerator playerAttack()
    {
        // The loop ends only when the slider reads exactly 0.
        while (this.bossSlider.value!=0)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 1.5f));
            Instantiate(this.chargeEffect, this.gameObject.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            iTween.MoveBy(gameObject, iTween.Hash("x", -1, "time", 0.2f, "easetype", iTween.EaseType.linear));
            Instantiate(this.effect);
            yield return new WaitForSeconds(0.22f);            
            this.gameObject.transform.position = this.player4def;
            BigInteger playerAttackDamage=0;
            // This picks 0 or 1, and the divisor is 5 to 49, so saved damage 1000 with divisor 8
            // hits for 1125 or 875; below 5 the hit equals the saved damage.
            switch (Random.Range(0, 2))
            {
                case 0:
                    playerAttackDamage = this.playerDamage + this.playerDamage / Random.Range(5, 50);
                    break;
                case 1:
                    playerAttackDamage = this.playerDamage - this.playerDamage / Random.Range(5, 50);
                    break;
            }
            this.bossSlider.value -= CookieCllikerScript.tekiHpMinusDamege(playerAttackDamage);
            // This adds a twentieth of the hit, rounded down, so a 1125 hit adds 56.
            PlayerPrefs.SetString("expSum", (new BigInteger(PlayerPrefs.GetString("expSum", "0")) + playerAttackDamage / 20).ToString());
            if (PlayerPrefs.GetInt("bgmStop", 0) == 0) GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);


            GameObject damage1TextObject = new GameObject();
            damage1TextObject.AddComponent<Text>();
            damage1TextObject.AddComponent<Outline>();
            damage1TextObject.transform.SetParent(canvasObject.transform, false);
            // The number is placed at a random point inside the rectangle spanned by the two area
            // markers, at the bottom-right marker's depth.
            damage1TextObject.transform.position = new Vector3(Random.Range(areaTopLeft.position.x, areaBottomRight.position.x), Random.Range(areaBottomRight.position.y, areaTopLeft.position.y), areaBottomRight.position.z);
            damageText = damage1TextObject.GetComponent<Text>();
            damageText.text = CookieCllikerScript.toJPUnit(playerAttackDamage);
            damageText.font = this.font;
            damageText.rectTransform.sizeDelta = new Vector2(1000, 200);
            damageText.color = Color.white;
            damageText.fontSize = 25;
            damageText.alignment = TextAnchor.MiddleCenter;
            this.damageOutline = damage1TextObject.GetComponent<Outline>();
            this.damageOutline.effectColor = Color.black;
            iTween.MoveBy(damage1TextObject, iTween.Hash("y", 0.5f, "time", 0.5f));
            // This drives ValueChange from 1 to 0 over 0.5 seconds to fade the number as it rises,
            // and the number is destroyed after 0.8 seconds.
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "onupdate", "ValueChange"));
            yield return new WaitForSeconds(0.8f);
            Destroy(damage1TextObject);

        }
    }

    void ValueChange(float value)
    {
        this.damageText.color = new Color(this.damageText.color.r, this.damageText.color.g, this.damageText.color.b, value);
    }
}
