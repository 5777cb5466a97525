/*
 * Handles taps on menu buttons, chosen by the tapped object's name, whenever the static
 * transionFlg is true. battle and quest load their scenes through FadeManager with a 0.25 second
 * black fade, while levelUp and zukan go through loadlv, which first saves a screenshot when
 * leaving mainScene. Other names change Time.timeScale or reset BossSlider. QuestScript clears
 * transionFlg during its departure animation, and Start sets it again and shows timeCanvas only in
 * questScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TransitionScript : MonoBehaviour {
    /// <summary>
    /// Static and shared with QuestScript; while false, every tap is ignored here.
    /// </summary>
    public static bool transionFlg = true;
    private Vector3 aTapPoint;
    /// <summary>
    /// Runs on each load of a scene holding this object and resets the flag even if a transition
    /// had cleared it.
    /// </summary>
    void Start()
    {
        if(Application.loadedLevelName != "questScene")
        {
            // Hides the countdown canvas outside questScene.
            setVisible(false);
        }
        else
        {
            setVisible(true);
        }
        transionFlg = true;
    }

    void Update()
    {
        if(transionFlg)
        {
            if (Input.GetMouseButtonDown(0))
            {
                //クリックした位置からRayを飛ばし、オブジェクトのColliderに接触したらそのオブジェクトを返す
                aTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Collider2D collition2d = Physics2D.OverlapPoint(aTapPoint);
                if (collition2d)
                {
                    GameObject obj = collition2d.transform.gameObject;
                    // Each scene button does nothing when its scene is already loaded.
                    if (obj.name == "battle")
                    {
                        if (Application.loadedLevelName != "mainScene")
                        {
                            // Lerp at 0.2 darkens the sprite to grey (0.8, 0.8, 0.8) as press
                            // feedback.
                            obj.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, 0.2f);
                            if (PlayerPrefs.GetInt("bgmStop", 0) == 0)
                            {
                                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                            }
                            // Cleared so that further taps during the fade do nothing; Start sets
                            // it again in the next scene.
                            transionFlg = false;
                            FadeManager.Instance.LoadLevel("mainScene", 0.25f, Color.black);
                        }
                    }
                    else if (obj.name == "quest")
                    {
                        if (Application.loadedLevelName != "questScene")
                        {
                            obj.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, 0.2f);
                            if (PlayerPrefs.GetInt("bgmStop", 0) == 0)
                            {
                                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                            }
                            transionFlg = false;
                            FadeManager.Instance.LoadLevel("questScene", 0.25f, Color.black);
                        }
                    } 
                    else if (obj.name == "levelUp")
                    {
                        if (Application.loadedLevelName != "levelUpScene")
                        {
                            obj.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, 0.2f);
                            if (PlayerPrefs.GetInt("bgmStop", 0) == 0)
                            {
                                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                            }
                            // loadlv clears the flag itself before its wait.
                            StartCoroutine(loadlv("levelUpScene"));
                        }
                    }
                    else if (obj.name == "zukan")
                    {
                        if (Application.loadedLevelName != "zukanScene")
                        {
                            obj.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, 0.2f);
                            if (PlayerPrefs.GetInt("bgmStop", 0) == 0)
                            {
                                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                            }
                            StartCoroutine(loadlv("zukanScene"));
                        }
                    }
                    else if (obj.name == "bai")
                    {
                        // The label text holds the toggle state: 通常 switches to double speed, and
                        // any other text switches back to normal.
                        if (GameObject.Find("baiText").GetComponent<Text>().text == "通常")
                        {
                            GameObject.Find("baiText").GetComponent<Text>().text = "倍速";
                            Time.timeScale = 2.0f;
                        }
                        else
                        {
                            GameObject.Find("baiText").GetComponent<Text>().text = "通常";
                            Time.timeScale = 1.0f;
                        }
                    }
                    else if (obj.name == "5bai")
                    {
                        // Sets 5x speed without changing baiText, so the next bai tap goes by the
                        // old label.
                        Time.timeScale = 5.0f;
                    }
                    else if (obj.name == "c")
                    {
                        // Sets the slider found by that name to 0.
                        GameObject.Find("BossSlider").GetComponent<Slider>().value = 0;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Clears the flag, then loads sceneName after a 0.15 second wait in scaled time.
    /// </summary>
    IEnumerator loadlv(string sceneName)
    {
        transionFlg = false;
        if(Application.loadedLevelName == "mainScene")
        {
            // The screenshot file is written only when leaving mainScene.
            Application.CaptureScreenshot("image.png");
        }       
        yield return new WaitForSeconds(0.15f);
        Application.LoadLevel(sceneName);
    }

    /// <summary>
    /// Enables or disables the timeCanvas Canvas component; does nothing when no active object of
    /// that name exists.
    /// </summary>
    public void setVisible(bool status)
    {
        if (GameObject.Find("timeCanvas") != null)
        {
            GameObject.Find("timeCanvas").GetComponent<Canvas>().enabled = status;
        }
    }
}
