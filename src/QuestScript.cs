/*
 * Lets the player tap one of ten character sprites named p1 to p10, confirm a timed quest in a
 * dialog, and then runs that quest. On confirmation, the dialog callback sets questFlg, switches
 * off TransitionScript.transionFlg, shows the iyadaCanvas prefab with a random line in its kaiwa
 * text, and tweens the sprite away. deleteObject waits for the tween, hides the sprite and hands a
 * snapshot of the quest fields to questStart. questStart shows an m:ss countdown under timeCanvas,
 * clears the matching CommonScript flag when time runs out and rolls for success, adding the
 * reward to the expSum PlayerPrefs entry. The static create flag keeps one instance alive across
 * scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuestScript : MonoBehaviour {
    /// <summary>
    /// Font given to the countdown Text built in questStart; nothing in this class assigns it, so
    /// it comes from the Inspector.
    /// </summary>
    public Font font;
    public GameObject iyadaCanvas;  //嫌だのプレファブを格納する用
    /// <summary>
    /// The timeCanvas object, found in Start and kept across loads; each countdown text is parented
    /// to it.
    /// </summary>
    private GameObject canvasObject;
    /// <summary>
    /// The kaiwa object from the latest iyadaCanvas clone; Update keeps it one unit above playerObj
    /// while questFlg is true.
    /// </summary>
    private GameObject kaiwaText;
    private Vector3 aTapPoint;
    /// <summary>
    /// Object hit by the most recent tap, set before the dialog opens, so the confirm callback
    /// animates whatever was tapped last.
    /// </summary>
    private GameObject playerObj;
    /// <summary>
    /// True only between a confirmed quest and the end of deleteObject's 2.05 second wait; while
    /// true, taps are ignored and only the speech text is moved.
    /// </summary>
    private bool questFlg;
    /// <summary>
    /// Quest length in seconds, 30 times the slot number: p1 gets 30 and p10 gets 300.
    /// </summary>
    private int questTime;
    /// <summary>
    /// Reward: the slot's stored damage times 10 + 3 × (slot − 1), so p1 uses 10 and p10 uses 37.
    /// </summary>
    private System.Numerics.BigInteger questExp;
    private string questPlayerName;
    /// <summary>
    /// Sprite position at confirmation, before the tween moves it; the countdown text is placed
    /// here.
    /// </summary>
    private Vector2 questPlayerVecter;
    /// <summary>
    /// Five lines per slot; the confirm callback picks one at random.
    /// </summary>
    string[] p1kaiwaIn, p2kaiwaIn, p3kaiwaIn, p4kaiwaIn, p5kaiwaIn, p6kaiwaIn, p7kaiwaIn, p8kaiwaIn, p9kaiwaIn, p10kaiwaIn;
    /// <summary>
    /// Static, so it is shared by every instance and outlives scene loads; the first instance to
    /// run Start sets it.
    /// </summary>
    private static bool create;

    /// <summary>
    /// Runs once per instance; the arrays are filled before the singleton check, so even a copy
    /// that is about to be destroyed builds them.
    /// </summary>
    void Start()
    {
        //配列の中にキャラクターのしゃべる内容を格納しておく。
        p1kaiwaIn = new string[]{ "＼懲らしめてあげましょう／", "＼もう慣れました／", "＼あらあら／", "＼難儀ですねぇ／", "＼行きたくないわ...／"
        };
        p2kaiwaIn = new string[]{ "＼んー。／", "＼紅葉って素敵...／", "＼秋っていいよねぇ／", "＼もふもふ／", "＼戦闘にがてー／"
        };
        p3kaiwaIn = new string[]{ "＼笑止千万、不届き千万！／", "＼あ、ちなみに私は豊穣の神ね／", "＼おいもーおいもー／", "＼喰べられてたまるか！／", "＼さっさと終わらせよう／"
        };
        p4kaiwaIn = new string[]{ "＼あっ、そう！／", "＼一人で行かないと...／", "＼何もないといいな...／", "＼後悔するよ／", "＼厄を集めないと／"
        };
        p5kaiwaIn = new string[]{ "＼げげ...／", "＼お値段以上／", "＼兵器も持っていかせてー／", "＼人間は頼りない...／", "＼河童だから大丈夫だー／"
        };
        p6kaiwaIn = new string[]{ "＼わん／", "＼将棋してたい...／", "＼迅速に終わらせる／", "＼文と一緒は嫌...／", "＼私に命令をするの？／"
        };
        p7kaiwaIn = new string[]{ "＼あやややや。／", "＼うふふ...／", "＼いいネタあるかなー／", "＼うーん。没。／", "＼ネーター、ネーター／"
        };
        p8kaiwaIn = new string[]{ "＼我に修行は不要ぞ／", "＼散歩してくるわね／", "＼何かあるのかしら／", "＼豪快に静めてやろう／", "＼我に仇をなすか／"
        };
        p9kaiwaIn = new string[]{ "＼あーうー／", "＼おおっと／", "＼う／", "＼蛙は寒さに弱いのさー／", "＼呪われても知らないよ？　へへ／"
        };
        p10kaiwaIn = new string[]{ "＼調子がそこそこだぜ。／", "＼盛大に盛り上がってくるぜ／", "＼さあ行くぜ／", "＼平和ボケって怖いな／", "＼イメージトレーニングは百戦百一勝！／"
        };
        // The first instance marks itself persistent and sets create; any later instance, for
        // example from loading a scene that holds another copy, takes the else branch.
        if (!create)
        {
            DontDestroyOnLoad(this.gameObject);
            create = true;
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the two lines after this block still
            // run for the discarded copy.
            Destroy(this.gameObject);
        }
        // GameObject.Find returns only an active object named timeCanvas; making it persistent
        // keeps running countdowns, which are parented to it, alive across scene changes.
        canvasObject = GameObject.Find("timeCanvas");
        DontDestroyOnLoad(canvasObject);
    }

    /// <summary>
    /// Outside an animation, turns a left click on a slot sprite into a confirmation dialog; during
    /// one, moves the speech text along with the sprite.
    /// </summary>
    void Update()
    {
        if (!questFlg)
        {
            if (Input.GetMouseButtonDown(0))
            {
                //クリックした位置からRayを飛ばし、オブジェクトのColliderに接触したらそのオブジェクトを返す
                aTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // OverlapPoint gives a collider at that exact 2D point, or null when the tap hits
                // nothing, in which case the frame does nothing more.
                Collider2D collition2d = Physics2D.OverlapPoint(aTapPoint);
                if (collition2d)
                {
                    GameObject obj = collition2d.transform.gameObject;
                    // Stored before asking, so the confirm callback and the later coroutines use
                    // this object.
                    playerObj = obj;
                    // Labels are set before each selection dialog, because questStart relabels the
                    // same dialog for its result message.
                    DialogManager.Instance.SetLabel("OK", "NO", "Close");
                    // Each branch fixes the time, reward and display name for one slot; a tapped
                    // collider with any other name opens no dialog.
                    if (obj.name == "p1")
                    {
                        questTime = 30;
                        // Reward for p1 is the stored damage times 10; a stored 250 gives 2500,
                        // which the dialog shows through CookieCllikerScript.toJPUnit.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player1damage", ""))*10;
                        questPlayerName = "早苗";

                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：30秒" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            , (result) =>
                            {
                                // The callback runs when the dialog is answered; false leaves
                                // questFlg off, so the next tap can open a new dialog.
                                if (result)
                                {
                                    // Blocks new taps for the animation; deleteObject clears it.
                                    questFlg = true;
                                    // Position captured before the tween and later used to place
                                    // the countdown text.
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    // Marks slot 1 as busy; questStart clears it when the
                                    // countdown ends.
                                    CommonScript.p1questFlg = true;
                                    // The Find below relies on this clone containing an active
                                    // object named kaiwa.
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    // Stops TransitionScript from reacting to taps until
                                    // deleteObject switches it back on.
                                    TransitionScript.transionFlg = false;
                                    // Random.Range with ints excludes the upper bound, so the
                                    // index is 0 to 4.
                                    kaiwaText.GetComponent<Text>().text = p1kaiwaIn[Random.Range(0, p1kaiwaIn.Length)];
                                    // Moves the sprite to (-0.61, -0.06) over 2 seconds with a
                                    // bouncing ease.
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    // 1440 degrees about z is four full turns in the same 2
                                    // seconds.
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    // deleteObject waits slightly longer than these tweens before
                                    // hiding the sprite.
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                    else if (obj.name == "p2")
                    {
                        questTime = 60;
                        // p2 runs 60 seconds with 13 times the stored damage; a stored 100 gives
                        // 1300.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player2damage", ""))*13;
                        questPlayerName = "静葉";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：1分" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％",(result) =>
                            {
                                if (result)
                                {
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    // Slot 2's flag, cleared in questStart through the display
                                    // name in its switch.
                                    CommonScript.p2questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p2kaiwaIn[Random.Range(0, p2kaiwaIn.Length)];
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                    else if (obj.name == "p3")
                    {
                        questTime = 90;
                        // p3 runs 90 seconds with factor 16; a stored 50 gives 800.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player3damage", ""))*16;
                        questPlayerName = "穣子";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：1分30秒" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    CommonScript.p3questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p3kaiwaIn[Random.Range(0, p3kaiwaIn.Length)];
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });    
                    }
                    else if (obj.name == "p4")
                    {
                        questTime = 120;
                        // p4 runs 120 seconds with factor 19.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player4damage", ""))*19;
                        questPlayerName = "雛";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：2分" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    // From here on, questFlg is set after the prefab and text are
                                    // prepared; all of it runs within one callback, so Update sees
                                    // the same state either way.
                                    CommonScript.p4questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p4kaiwaIn[Random.Range(0, p4kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                    else if (obj.name == "p5")
                    {
                        questTime = 150;
                        // p5 runs 150 seconds with factor 22.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player5damage", ""))*22;
                        questPlayerName = "にとり";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：2分30秒" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p5questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p5kaiwaIn[Random.Range(0, p5kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            }); 
                    }
                    else if (obj.name == "p6")
                    {
                        questTime = 180;
                        // p6 runs 180 seconds with factor 25; a stored 4 gives 100.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player6damage", ""))*25;
                        questPlayerName = "椛";

                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：3分" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p6questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p6kaiwaIn[Random.Range(0, p6kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            }); 
                    }
                    else if (obj.name == "p7")
                    {
                        questTime = 210;
                        // p7 runs 210 seconds with factor 28.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player7damage", ""))*28;
                        questPlayerName = "文";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：3分30秒" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p7questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p7kaiwaIn[Random.Range(0, p7kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                    else if (obj.name == "p8")
                    {
                        questTime = 240;
                        // p8 runs 240 seconds with factor 31.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player8damage", ""))*31;
                        questPlayerName = "神奈子";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：4分" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p8questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p8kaiwaIn[Random.Range(0, p8kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            }); 
                    }
                    else if (obj.name == "p9")
                    {
                        questTime = 270;
                        // p9 runs 270 seconds with factor 34.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player9damage", ""))*34;
                        questPlayerName = "諏訪子";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：4分30秒" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p9questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p9kaiwaIn[Random.Range(0, p9kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                    else if (obj.name == "p10")
                    {
                        questTime = 300;
                        // p10 runs 300 seconds with factor 37, the largest; a stored 1000 gives
                        // 37000.
                        questExp = new System.Numerics.BigInteger(PlayerPrefs.GetString("player10damage", ""))*37;
                        questPlayerName = "魔理沙";
                        DialogManager.Instance.ShowSelectDialog(questPlayerName + "でよろしいですか？" +
                            "\n修行時間：5分" +
                            "\n獲得経験値：" + CookieCllikerScript.toJPUnit(questExp) +
                            "\n成功率：80％"
                            ,(result) =>
                            {
                                if (result)
                                {
                                    CommonScript.p10questFlg = true;
                                    Instantiate(iyadaCanvas);
                                    kaiwaText = GameObject.Find("kaiwa");
                                    kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
                                    TransitionScript.transionFlg = false;
                                    kaiwaText.GetComponent<Text>().text = p10kaiwaIn[Random.Range(0, p10kaiwaIn.Length)];
                                    questFlg = true;
                                    questPlayerVecter = new Vector2(obj.transform.position.x, obj.transform.position.y);
                                    iTween.MoveTo(playerObj, iTween.Hash("x", -0.61f, "y", -0.06f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBounce));
                                    iTween.RotateTo(playerObj, iTween.Hash("z", 1440, "time", 2.0f, "easetype", iTween.EaseType.linear));
                                    StartCoroutine(deleteObject());
                                }
                            });
                    }
                }
            }
        }
        else
        {
            // During the animation, the speech text is moved each frame to one unit above the
            // tweening sprite; a sprite at (0.5, -0.2) puts it at (0.5, 0.8).
            kaiwaText.transform.position = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y + 1);
        }
    }
    /// <summary>
    /// Ends the departure animation and starts the timed quest; one call per confirmation.
    /// </summary>
    IEnumerator deleteObject()
    {
        // At 2.05 seconds, just past the 2 second tweens, the sprite has arrived before it is
        // hidden; WaitForSeconds uses scaled time, so a higher Time.timeScale shortens this in
        // real time.
        yield return new WaitForSeconds(2.05f);
        // Taps are accepted again from here.
        questFlg = false;
        // Sound plays unless the bgmStop preference is nonzero; a missing key reads as 0.
        if (PlayerPrefs.GetInt("bgmStop", 0) == 0)
        {
            // Plays this object's AudioSource clip once, so an AudioSource must be attached.
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
        }
        // Instantiate names its copy with a (Clone) suffix; Find returns one active match, so one
        // clone is removed per call.
        Destroy(GameObject.Find("iyadaCanvas(Clone)"));
        TransitionScript.transionFlg = true;
        // Hidden, not destroyed; questStart still receives the reference.
        playerObj.SetActive(false);
        // Passing the fields as arguments copies their current values into the coroutine, so a
        // later tap that overwrites questTime, questExp or the name does not change this running
        // quest.
        StartCoroutine(questStart(playerObj, questTime, questExp,questPlayerName, questPlayerVecter));
    }

    /// <summary>
    /// Runs one quest for the given sprite: a visible countdown, then clearing its CommonScript
    /// flag and a success roll. Several can run at once, one per started quest.
    /// </summary>
    IEnumerator questStart(GameObject player, int qTime, System.Numerics.BigInteger qExp,string qName,Vector2 pVecter)
    {
        //オブジェクトを作る
        GameObject countDownTextObject = new GameObject();
        //シーンが変更されても破棄されない様にする
        DontDestroyOnLoad(countDownTextObject);
        // Marks the hidden sprite to persist across scene loads while its quest runs.
        DontDestroyOnLoad(player);
        countDownTextObject.AddComponent<Text>();
        countDownTextObject.AddComponent<Outline>();
        // Parents the text to the persistent timeCanvas; false keeps local transform values rather
        // than the world position.
        countDownTextObject.transform.SetParent(canvasObject.transform, false);
        // Placed at the sprite's position from before the tween.
        countDownTextObject.transform.position = new Vector2(pVecter.x, pVecter.y);

        Text countDownText = countDownTextObject.GetComponent<Text>();
        countDownText.font = font;
        // A 1000 by 200 box with centered, black-outlined white text.
        countDownText.rectTransform.sizeDelta = new Vector2(1000f, 200f);
        countDownText.color = Color.white;
        countDownText.fontSize = 25;
        countDownText.alignment = TextAnchor.MiddleCenter;

        Outline damageOutline = countDownTextObject.GetComponent<Outline>();
        damageOutline.effectColor = Color.black;
        // One pass per second of quest time, so qTime 30 gives 30 passes.
        while (qTime > 0)
        {
            // The label is refreshed only while questScene is loaded; elsewhere it keeps its last
            // value and the count still runs. TransitionScript hides timeCanvas outside that
            // scene.
            if (Application.loadedLevelName == "questScene")
            {
                // Seconds below 10 get a leading zero: 90 gives 1:30, 65 gives 1:05, and 5 gives
                // 0:05.
                if (qTime % 60 >= 10)
                {
                    countDownText.text = (qTime / 60) + ":" + (qTime % 60);
                }
                else
                {
                    countDownText.text = (qTime / 60) + ":0" + (qTime % 60);
                }
            }
            // Scaled time: at Time.timeScale 2, each tick takes half a real second.
            yield return new WaitForSeconds(1.0f);
            // The label shows the count before this decrement, so the last value shown is 0:01.
            qTime--;
        }
        // After the last second, the text is removed.
        Destroy(countDownTextObject);
        // The slot is found by display name, so these strings must match the names set in Update
        // exactly.
        switch(qName)
        {
            case "早苗":
                CommonScript.p1questFlg = false;
                break;
            case "静葉":
                CommonScript.p2questFlg = false;
                break;
            case "穣子":
                CommonScript.p3questFlg = false;
                break;
            case "雛":
                CommonScript.p4questFlg = false;
                break;
            case "にとり":
                CommonScript.p5questFlg = false;
                break;
            case "椛":
                CommonScript.p6questFlg = false;
                break;
            case "文":
                CommonScript.p7questFlg = false;
                break;
            case "神奈子":
                CommonScript.p8questFlg = false;
                break;
            case "諏訪子":
                CommonScript.p9questFlg = false;
                break;
            case "魔理沙":
                CommonScript.p10questFlg = false;
                break;
        }
        // Relabels the shared dialog for the result message.
        DialogManager.Instance.SetLabel("了解", "No", "Close");
        // The float range is 0 to 100, so the roll succeeds about 85 percent of the time.
        if(Random.Range(0f, 100f) < 85.0f)
        {
            // expSum is kept as a decimal string so it can hold a BigInteger, and a missing key
            // starts from 0; a stored 1000 plus a reward of 1300 writes 2300.
            PlayerPrefs.SetString("expSum", (new System.Numerics.BigInteger(PlayerPrefs.GetString("expSum", "0")) + qExp).ToString());
            // The callback is empty; the dialog only reports the result.
            DialogManager.Instance.ShowSubmitDialog(qName + "の修行成功！\n" + CookieCllikerScript.toJPUnit(qExp) + "EXP手に入れた！", (result) =>
            {
            });
        }
        else
        {
            // On failure, expSum is left unchanged.
            DialogManager.Instance.ShowSubmitDialog(qName + "の修行失敗...もう一度挑戦しましょう！", (result) =>
            {
            });
        }
    }
}
