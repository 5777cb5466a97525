/*
 * Runs one automatic attacker that throws a random robot at a fixed point. Start loads the saved
 * damage, then either hides the object or starts the attack coroutine, and Update starts it if the
 * object becomes active later. Each pass of the loop shakes the attacker and flies a robot to the
 * target. It then rolls a hit near the saved damage, lowers the boss slider, adds experience and
 * shows a number that rises and fades. damageText is shared with ValueChange and always points at
 * the newest number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class p5Script : MonoBehaviour {
    public GameObject[] robots;
    public GameObject effect,canvasObject;
    public Slider bossSlider;
    public Transform areaTopLeft, areaBottomRight;
    public Font font;
    public AudioClip robotSound, exprosionSound;
    private Vector2 tekiPosition;
    private BigInteger playerDamage;
    private Text damageText;
    private int checkCounter=-1;
    private Outline damageOutline;
    private bool saikiFlg;

	void Start () {
        // This is the fixed world point that each robot flies to.
        this.tekiPosition = new Vector2(4.03f,0);
        // A missing key parses as zero, which makes every hit zero.
        this.playerDamage = new BigInteger(PlayerPrefs.GetString("player5damage", "0"));
        if (PlayerPrefs.GetInt("player5lv", 0) == 0 || CommonScript.p5questFlg) gameObject.SetActive(false);
        else
        {
            this.saikiFlg = true;
            StartCoroutine(playerAttack());
        }
	}

    void Update()
    {
        if (saikiFlg)
        {
            return;
        }
        else
        {
            this.checkCounter++;
            // checkCounter starts at -1, so the first Update after activation starts the loop at
            // once.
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
        while (this.bossSlider.value != 0)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 1f));
            // The shake runs for 1 second, overlapping the robot launch that comes 0.5 seconds in.
            iTween.ShakeRotation(gameObject,iTween.Hash("z", 30, "time", 1f ));
            yield return new WaitForSeconds(0.5f);
            if (PlayerPrefs.GetInt("bgmStop", 0) == 0) GetComponent<AudioSource>().PlayOneShot(this.robotSound);
            // Random.Range with ints excludes the top value, so only indexes 0 to 2 are used and
            // robots needs at least three entries.
            GameObject robot = Instantiate(robots[Random.Range(0, 3)]);
            iTween.MoveTo(robot, iTween.Hash("x", this.tekiPosition.x, "y", this.tekiPosition.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // This waits slightly longer than the 0.5-second flight, so the robot reaches the
            // target before the hit.
            yield return new WaitForSeconds(0.55f);
            Instantiate(this.effect);
            Destroy(robot);
            BigInteger playerAttackDamage=0;
            // This chooses to add or subtract, dividing by 5 to 49, so saved damage 490 with
            // divisor 49 hits for 500 or 480.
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
            // A twentieth of the hit, rounded down, is added to the saved experience string.
            PlayerPrefs.SetString("expSum", (new BigInteger(PlayerPrefs.GetString("expSum", "0")) + playerAttackDamage / 20).ToString());
            if (PlayerPrefs.GetInt("bgmStop", 0) == 0) GetComponent<AudioSource>().PlayOneShot(this.exprosionSound);

            GameObject damage1TextObject = new GameObject();
            damage1TextObject.AddComponent<Text>();
            damage1TextObject.AddComponent<Outline>();
            damage1TextObject.transform.SetParent(canvasObject.transform, false);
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
            // ValueChange fades the newest number from alpha 1 to 0 over 0.5 seconds, and the
            // number is destroyed 0.8 seconds after it was created.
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
