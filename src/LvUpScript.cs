/*
 * Shows the unlock and level-up panel for ten characters and turns taps on its "lvup" buttons into
 * spending of the shared EXP pool. All state lives in PlayerPrefs: "expSum" is the pool, and each
 * slot n keeps "player{n}lv", "player{n}damage" and "player{n}exp", with big values stored as
 * decimal strings read back through BigInteger. Start fills the slot texts from those keys. Update
 * darkens buttons the pool cannot afford, finds the tapped button and hands it to KeikentiHantei.
 * KeikentiHantei deducts the cost, then either unlocks the slot or raises its level and rewrites
 * the keys and texts.
 */
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine.UI;

public class LvUpScript : MonoBehaviour
{
	/// <summary>
	/// Slot numbers are 1-based; each is appended to object names and PlayerPrefs keys, and
	/// subtracting 1 gives the array index, while PLAYER10 also sizes every per-slot array.
	/// </summary>
	const int PLAYER1 = 1;
	const int PLAYER2 = 2;
	const int PLAYER3 = 3;
	const int PLAYER4 = 4;
	const int PLAYER5 = 5;
	const int PLAYER6 = 6;
	const int PLAYER7 = 7;
	const int PLAYER8 = 8;
	const int PLAYER9 = 9;
	const int PLAYER10 = 10;
	
    /// <summary>
    /// Prefab spawned at the character's position on both unlock and level-up.
    /// </summary>
    public GameObject kaihouEffect;

    /// <summary>
    /// Set in the inspector and indexed by slot - 1, so it needs at least ten entries; a locked
    /// slot's sprite is tinted black.
    /// </summary>
    public SpriteRenderer[] charas;
    Text[] lvText;
	Text[] expText;
    Text[] attackText;
    Text[] kaihouText;
    Text[] nameText;
    /// <summary>
    /// Damage written to a slot when it is unlocked, indexed by slot - 1.
    /// </summary>
    ulong[] power;
    /// <summary>
    /// EXP cost to unlock each slot, also used as the cost whenever no "player{n}exp" key exists
    /// yet and as the first level-up cost after unlocking.
    /// </summary>
    ulong[] kaihou;

	Vector3 aTapPoint;

	/// <summary>
	/// The lvup button pressed on the current tap; while it is set, Update stops recoloring buttons
	/// so the pressed tint stays until the mouse is released.
	/// </summary>
	GameObject buttonObject;


	// Use this for initialization
	void Start()
	{
		// All five arrays hold ten entries because PLAYER10 is 10.
		lvText = new Text[PLAYER10];
		expText = new Text[PLAYER10];
		attackText = new Text[PLAYER10];
		kaihouText = new Text[PLAYER10];
		nameText = new Text[PLAYER10];

		// Both tables are ordered slot 1 to slot 10, so slot 3 unlocks for 580 and starts at 936
		// damage.
		kaihou = new ulong[PLAYER10] {15, 124, 580, 5900, 70500, 1150000, 21920000, 483500000, 17713050000, 993595630000};
		power = new ulong[PLAYER10] {40, 132, 936, 6993, 67751, 917341, 13834895, 325957500, 9283650000, 542450000000};

		// Fills index i - 1 from objects named "lv1" to "lv10", "exp1" and so on; GameObject.Find
		// only sees active objects, so all fifty must be active in the scene when Start runs.
		for(int i = 1; i <= lvText.Length; i++)
		{
			lvText[i - 1] = GameObject.Find("lv" + i).GetComponent<Text>();
			expText[i - 1] = GameObject.Find("exp" + i).GetComponent<Text>();
			attackText[i - 1] = GameObject.Find("attack" + i).GetComponent<Text>();
			kaihouText[i - 1] = GameObject.Find("kaihou" + i).GetComponent<Text>();
			nameText[i - 1] = GameObject.Find("name" + i).GetComponent<Text>();
		}

		for(int j = 1; j <= lvText.Length; j++)
		{
			// A stored level of 0, or no level key at all, marks the slot as locked.
			if(PlayerPrefs.GetInt("player" + j + "lv", 0) == 0)
			{
                // Opaque black hides the character until it is unlocked.
                charas[j - 1].color = new Color(0f, 0f, 0f, 1f);
				lvText[j - 1].text = "";
				// A locked slot shows its unlock cost from kaihou, so slot 1 shows the text
				// toJPUnit produces for 15.
				expText[j - 1].text = "開放に必要なEXP：" + CookieCllikerScript.toJPUnit(new BigInteger(kaihou[j - 1].ToString()));
				attackText[j - 1].text = "";
				kaihouText[j - 1].text = "開放";
				nameText[j - 1].text = "";
			}
			else
			{
				// Unlocked slots show the damage and next-level cost saved by earlier level-ups.
				BigInteger damage = new BigInteger(PlayerPrefs.GetString("player" + j + "damage", ""));
				BigInteger exp = new BigInteger(PlayerPrefs.GetString("player" + j + "exp", ""));
				
				lvText[j - 1].text = "Lv" + PlayerPrefs.GetInt("player" + j + "lv", 0);
				attackText[j - 1].text = "攻撃力：" + CookieCllikerScript.toJPUnit(damage);
				expText[j - 1].text = "次のLvまで：" + CookieCllikerScript.toJPUnit(exp);
			}
		}

	}
	
	// Update is called once per frame
	void Update()
	{
		// The pool is read fresh every frame, so changes made by other code show up at once; it
		// defaults to "0" when the key is absent.
		BigInteger expSum = new BigInteger(PlayerPrefs.GetString("expSum", "0"));

		// Skipped while a button is held, so the pressed tint set in KeikentiHantei is not
		// overwritten.
		if(buttonObject == null)
		{
			for(int i = 1; i <= PLAYER10; i++)
			{
				// The same cost rule as KeikentiHantei: stored cost, or the kaihou entry when
				// nothing is stored.
				BigInteger exp = new BigInteger(PlayerPrefs.GetString("player" + i + "exp", "" + kaihou[i - 1]));

				// Example: with a pool of 100, slot 2 falls back to 124, and 124 > 100 turns
				// "lvup2" dark gray.
				if(exp > expSum)
				{
					GameObject.Find("lvup" + i).GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.2f, 0.2f, 1f);
				}
				else
				{
					GameObject.Find("lvup" + i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			// Converts the click to a world point and takes any 2D collider at that point; taps on
			// empty space find nothing and are ignored.
			aTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D tapCollider = Physics2D.OverlapPoint(aTapPoint);

			if(tapCollider)
			{
				GameObject tapObject = tapCollider.transform.gameObject;
				
				// Exact name equality means "lvup1" and "lvup10" never match each other; any other
				// tapped object does nothing.
				if(tapObject.name == "lvup" + PLAYER1)
				{
					KeikentiHantei(expSum, tapObject, PLAYER1);
				}
				else if(tapObject.name == "lvup" + PLAYER2)
				{
					KeikentiHantei(expSum, tapObject, PLAYER2);
				}
				else if(tapObject.name == "lvup" + PLAYER3)
				{
					KeikentiHantei(expSum, tapObject, PLAYER3);
				}
				else if(tapObject.name == "lvup" + PLAYER4)
				{
					KeikentiHantei(expSum, tapObject, PLAYER4);
				}
				else if(tapObject.name == "lvup" + PLAYER5)
				{
					KeikentiHantei(expSum, tapObject, PLAYER5);
				}
				else if(tapObject.name == "lvup" + PLAYER6)
				{
					KeikentiHantei(expSum, tapObject, PLAYER6);
				}
				else if(tapObject.name == "lvup" + PLAYER7)
				{
					KeikentiHantei(expSum, tapObject, PLAYER7);
				}
				else if(tapObject.name == "lvup" + PLAYER8)
				{
					KeikentiHantei(expSum, tapObject, PLAYER8);
				}
				else if(tapObject.name == "lvup" + PLAYER9)
				{
					KeikentiHantei(expSum, tapObject, PLAYER9);
				}
				else if(tapObject.name == "lvup" + PLAYER10)
				{
					KeikentiHantei(expSum, tapObject, PLAYER10);
				}
			}
		}

		// Release restores the button's white tint and clears buttonObject, so the affordability
		// tinting in Update resumes on the next frame.
		if(Input.GetMouseButtonUp(0) && buttonObject != null)
		{
			buttonObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			buttonObject = null;
		}

	}

    /// <summary>
    /// Spends pexpSum on slot playerFlg if it can cover the slot's cost; when the pool is short it
    /// returns with no change.
    /// </summary>
    void KeikentiHantei(BigInteger pexpSum, GameObject obj, int playerFlg)
    {
        string characterName = "";

        // The name is only used on the unlock path, where it is written into nameText.
        switch (playerFlg)
        {
            case PLAYER1:
                characterName = "早苗";
                break;
            case PLAYER2:
                characterName = "静葉";
                break;
            case PLAYER3:
                characterName = "穣子";
                break;
            case PLAYER4:
                characterName = "雛";
                break;
            case PLAYER5:
                characterName = "にとり";
                break;
            case PLAYER6:
                characterName = "椛";
                break;
            case PLAYER7:
                characterName = "文";
                break;
            case PLAYER8:
                characterName = "神奈子";
                break;
            case PLAYER9:
                characterName = "諏訪子";
                break;
            case PLAYER10:
                characterName = "魔理沙";
                break;
        }


        BigInteger needExp = new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "exp", "" + kaihou[playerFlg - 1]));

        if(needExp <= pexpSum)
        {
            // Pressed tint, cleared again in Update on mouse release.
            obj.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
            buttonObject = obj;

            // Example: a pool of 200 and a cost of 124 leave "76" in "expSum".
            PlayerPrefs.SetString("expSum", "" + (pexpSum - needExp));

            // The sound plays unless "bgmStop" is nonzero, using the clip on this object's
            // AudioSource.
            if(PlayerPrefs.GetInt("bgmStop", 0) == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            }

            // An empty name is taken as the locked state: Start clears it for slots whose stored
            // level is 0, and the unlock step below fills it in.
            if(nameText[playerFlg - 1].text == "")
            {
                Instantiate(kaihouEffect, charas[playerFlg - 1].transform.position, Quaternion.identity);

                // Raises the unlocked-character count and shows it out of 10.
                PlayerPrefs.SetInt("nakama", PlayerPrefs.GetInt("nakama", 0) + 1);
                Text nakamaText = GameObject.Find("nakama").GetComponent<Text>();
                nakamaText.text = "仲間　" + PlayerPrefs.GetInt("nakama", 0) + "/10";
                
                // Example for slot 1: damage becomes 40, the next cost stays 15 (its unlock cost),
                // and the level becomes 1.
                PlayerPrefs.SetString("player" + playerFlg + "damage", "" + power[playerFlg - 1]);
                PlayerPrefs.SetString("player" + playerFlg + "exp", "" + kaihou[playerFlg - 1]);
                PlayerPrefs.SetInt("player" + playerFlg + "lv", 1);

                charas[playerFlg - 1].color = new Color(1f, 1f, 1f, 1f);
                
                // The texts are read back from the keys just written, so they show exactly what
                // was stored.
                lvText[playerFlg - 1].text = "Lv" + PlayerPrefs.GetInt("player" + playerFlg + "lv", 0);
                attackText[playerFlg - 1].text = "攻撃力：" + CookieCllikerScript.toJPUnit(new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "damage", "")));
                expText[playerFlg - 1].text = "次のLvまで：" + CookieCllikerScript.toJPUnit(new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "exp", "")));
                kaihouText[playerFlg - 1].text = "レベルアップ";
                nameText[playerFlg - 1].text = characterName;
            }
            else
            {
                Instantiate(kaihouEffect, charas[playerFlg - 1].transform.position, Quaternion.identity);
                
                // The level is raised before the loops below, so they run up to the new level.
                PlayerPrefs.SetInt("player" + playerFlg + "lv", PlayerPrefs.GetInt("player" + playerFlg + "lv", 0) + 1);

                // The bonus is rebuilt from zero on every level-up by walking each level from 1 to
                // the new one, so the work grows with the level; only this bonus is added to the
                // stored damage.
                BigInteger damageUp = 0;

                // All ten branches share one shape: multiples of 1000, 500 and 100 multiply the
                // running total, other multiples of 10 add i plus a larger slot offset, and the
                // rest add i plus a smaller one. Checking 1000 first makes level 1000 multiply by
                // 100000000000 rather than 500000000, and checking 500 before 100 does the same
                // for level 500.
                if(playerFlg == PLAYER1)
                {
                    // Example for slot 1 reaching level 10: levels 1 to 9 add 45, then level 10
                    // adds 30, giving 75. Reaching level 100: levels 1 to 99 sum to 5130, then
                    // ×100000 gives 513000000.
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 20;
                        }
                        else
                        {
                            damageUp += i;
                        }
                    }
                }
                else if(playerFlg == PLAYER2)
                {
                    // Example for slot 2 reaching level 2: level 1 adds 31 and level 2 adds 32,
                    // giving a bonus of 63.
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 275;
                        }
                        else
                        {
                            damageUp += i + 30;
                        }
                    }
                }
                else if(playerFlg == PLAYER3)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 2050;
                        }
                        else
                        {
                            damageUp += i + 342;
                        }
                    }
                }
                else if(playerFlg == PLAYER4)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 13585;
                        }
                        else
                        {
                            damageUp += i + 2015;
                        }
                    }
                }
                else if(playerFlg == PLAYER5)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 110000;
                        }
                        else
                        {
                            damageUp += i + 23045;
                        }
                    }
                }
                else if(playerFlg == PLAYER6)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 1705698;
                        }
                        else
                        {
                            damageUp += i + 315789;
                        }
                    }
                }
                else if(playerFlg == PLAYER7)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 20568745;
                        }
                        else
                        {
                            damageUp += i + 4587456;
                        }
                    }
                }
                else if(playerFlg == PLAYER8)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 401547896;
                        }
                        else
                        {
                            damageUp += i + 105478965;
                        }
                    }
                }
                else if(playerFlg == PLAYER9)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 14054789254;
                        }
                        else
                        {
                            damageUp += i + 3583652547;
                        }
                    }
                }
                else if(playerFlg == PLAYER10)
                {
                    for(int i = 1; i <= PlayerPrefs.GetInt("player" + playerFlg + "lv", 0); i++)
                    {
                        if(i % 1000 == 0)
                        {
                            damageUp *= 100000000000;
                        }
                        else if(i % 500 == 0)
                        {
                            damageUp *= 500000000;
                        }
                        else if(i % 100 == 0)
                        {
                            damageUp *= 100000;
                        }
                        else if(i % 10 == 0)
                        {
                            damageUp += i + 708746985412;
                        }
                        else
                        {
                            damageUp += i + 143573654712;
                        }
                    }
                }

                // The next cost comes from CookieCllikerScript.KeikentiryouUp applied to the cost
                // just paid, read before the key is overwritten.
                BigInteger nextExp = CookieCllikerScript.KeikentiryouUp(new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "exp", "")));

                // The new damage is the old stored damage plus the bonus, saved again as a decimal
                // string.
                PlayerPrefs.SetString("player" + playerFlg + "damage", "" + (new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "damage", "")) + damageUp));
                PlayerPrefs.SetString("player" + playerFlg + "exp", "" + nextExp);
                
                // Re-read from the saved keys so the panel matches storage.
                BigInteger damage = new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "damage", ""));
                BigInteger exp = new BigInteger(PlayerPrefs.GetString("player" + playerFlg + "exp", ""));

                lvText[playerFlg - 1].text = "Lv" + PlayerPrefs.GetInt("player" + playerFlg + "lv", 0);
                attackText[playerFlg - 1].text = "攻撃力：" + CookieCllikerScript.toJPUnit(damage);
                expText[playerFlg - 1].text = "次のLvまで：" + CookieCllikerScript.toJPUnit(exp);
            }

        }
    }
}
