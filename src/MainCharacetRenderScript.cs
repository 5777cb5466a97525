/*
 * Periodically brings unlocked characters back onto the main screen. Awake sends the player to
 * "TutorialScene" while the "tutorial" flag is 0, then caches the objects "p1" to "p10" with their
 * starting positions. Every 60 frames, Update reactivates each character whose stored level is
 * nonzero, whose CommonScript quest flag is false and which is currently inactive, and puts it
 * back at its cached position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainCharacetRenderScript : MonoBehaviour 
{
	/// <summary>
	/// References to the characters "p1" to "p10", found once in Awake.
	/// </summary>
	GameObject player1;
	GameObject player2;
	GameObject player3;
	GameObject player4;
	GameObject player5;
	GameObject player6;
	GameObject player7;
	GameObject player8;
	GameObject player9;
	GameObject player10;
	
	/// <summary>
	/// Starting positions, stored as Vector2, so restoring one sets the z coordinate to 0.
	/// </summary>
	Vector2 player1def;
	Vector2 player2def;
	Vector2 player3def;
	Vector2 player4def;
	Vector2 player5def;
	Vector2 player6def;
	Vector2 player7def;
	Vector2 player8def;
	Vector2 player9def;
	Vector2 player10def;

	/// <summary>
	/// Starting at -1 makes the first Update bring it to 0, so the check also runs on the very
	/// first frame.
	/// </summary>
	int checkCounter = -1;
	

	void Awake()
	{
		// The scene load is requested, but the rest of Awake still runs in this frame.
		if(PlayerPrefs.GetInt("tutorial", 0) == 0)
		{
			Application.LoadLevel("TutorialScene");
		}

		// GameObject.Find only returns active objects, so all ten characters must be active when
		// Awake runs.
		player1 = GameObject.Find("p1");
		player2 = GameObject.Find("p2");
		player3 = GameObject.Find("p3");
		player4 = GameObject.Find("p4");
		player5 = GameObject.Find("p5");
		player6 = GameObject.Find("p6");
		player7 = GameObject.Find("p7");
		player8 = GameObject.Find("p8");
		player9 = GameObject.Find("p9");
		player10 = GameObject.Find("p10");
		
		player1def = player1.transform.position;
		player2def = player2.transform.position;
		player3def = player3.transform.position;
		player4def = player4.transform.position;
		player5def = player5.transform.position;
		player6def = player6.transform.position;
		player7def = player7.transform.position;
		player8def = player8.transform.position;
		player9def = player9.transform.position;
		player10def = player10.transform.position;
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		checkCounter++;
		// Wraps the counter to 0..59, so the block below runs once every 60 frames.
		checkCounter %= 60;

		if(checkCounter == 0)
		{
			// A character is only reactivated when it is unlocked, not flagged as away on a quest,
			// and inactive; active characters keep their current positions.
			if(PlayerPrefs.GetInt("player1lv", 0) != 0 && !CommonScript.p1questFlg && !player1.activeSelf)
			{
				player1.SetActive(true);
				player1.transform.position = player1def;
			}
			if(PlayerPrefs.GetInt("player2lv", 0) != 0 && !CommonScript.p2questFlg && !player2.activeSelf)
			{
				player2.SetActive(true);
				player2.transform.position = player2def;
			}
			if(PlayerPrefs.GetInt("player3lv", 0) != 0 && !CommonScript.p3questFlg && !player3.activeSelf)
			{
				player3.SetActive(true);
				player3.transform.position = player3def;
			}
			if(PlayerPrefs.GetInt("player4lv", 0) != 0 && !CommonScript.p4questFlg && !player4.activeSelf)
			{
				player4.SetActive(true);
				player4.transform.position = player4def;
			}
			if(PlayerPrefs.GetInt("player5lv", 0) != 0 && !CommonScript.p5questFlg && !player5.activeSelf)
			{
				player5.SetActive(true);
				player5.transform.position = player5def;
			}
			if(PlayerPrefs.GetInt("player6lv", 0) != 0 && !CommonScript.p6questFlg && !player6.activeSelf)
			{
				player6.SetActive(true);
				player6.transform.position = player6def;
			}
			if(PlayerPrefs.GetInt("player7lv", 0) != 0 && !CommonScript.p7questFlg && !player7.activeSelf)
			{
				player7.SetActive(true);
				player7.transform.position = player7def;
			}
			if(PlayerPrefs.GetInt("player8lv", 0) != 0 && !CommonScript.p8questFlg && !player8.activeSelf)
			{
				player8.SetActive(true);
				player8.transform.position = player8def;
			}
			if(PlayerPrefs.GetInt("player9lv", 0) != 0 && !CommonScript.p9questFlg && !player9.activeSelf)
			{
				player9.SetActive(true);
				player9.transform.position = player9def;
			}
			if(PlayerPrefs.GetInt("player10lv", 0) != 0 && !CommonScript.p10questFlg && !player10.activeSelf)
			{
				player10.SetActive(true);
				player10.transform.position = player10def;
			}
			
			
		
		}
	
	}
}
