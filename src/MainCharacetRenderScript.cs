using UnityEngine;
using UnityEngine.SceneManagement;

public class MainCharacetRenderScript : MonoBehaviour 
{
	GameObject y1;
	GameObject y2;
	GameObject y3;
	GameObject y4;
	GameObject y5;
	GameObject y6;
	GameObject y7;
	GameObject y8;
	GameObject y9;
	GameObject y10;
	
	Vector2 y1t;
	Vector2 y2t;
	Vector2 y3t;
	Vector2 y4t;
	Vector2 y5t;
	Vector2 y6t;
	Vector2 y7t;
	Vector2 y8t;
	Vector2 y9t;
	Vector2 y10t;

	int checkCounter = -1;
	

	void Awake()
	{
		if(PlayerPrefs.GetInt("tutorial", 0) == 0)
		{
			Application.LoadLevel("TutorialScene");
		}

		y1 = GameObject.Find("p1");
		y2 = GameObject.Find("p2");
		y3 = GameObject.Find("p3");
		y4 = GameObject.Find("p4");
		y5 = GameObject.Find("p5");
		y6 = GameObject.Find("p6");
		y7 = GameObject.Find("p7");
		y8 = GameObject.Find("p8");
		y9 = GameObject.Find("p9");
		y10 = GameObject.Find("p10");
		
		y1t = y1.transform.position;
		y2t = y2.transform.position;
		y3t = y3.transform.position;
		y4t = y4.transform.position;
		y5t = y5.transform.position;
		y6t = y6.transform.position;
		y7t = y7.transform.position;
		y8t = y8.transform.position;
		y9t = y9.transform.position;
		y10t = y10.transform.position;
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		checkCounter++;
		checkCounter %= 60;

		if(checkCounter == 0)
		{
			if(PlayerPrefs.GetInt("player1lv", 0) != 0 && !CommonScript.p1questFlg && !y1.activeSelf)
			{
				y1.SetActive(true);
				y1.transform.position = y1t;
			}
			if(PlayerPrefs.GetInt("player2lv", 0) != 0 && !CommonScript.p2questFlg && !y2.activeSelf)
			{
				y2.SetActive(true);
				y2.transform.position = y2t;
			}
			if(PlayerPrefs.GetInt("player3lv", 0) != 0 && !CommonScript.p3questFlg && !y3.activeSelf)
			{
				y3.SetActive(true);
				y3.transform.position = y3t;
			}
			if(PlayerPrefs.GetInt("player4lv", 0) != 0 && !CommonScript.p4questFlg && !y4.activeSelf)
			{
				y4.SetActive(true);
				y4.transform.position = y4t;
			}
			if(PlayerPrefs.GetInt("player5lv", 0) != 0 && !CommonScript.p5questFlg && !y5.activeSelf)
			{
				y5.SetActive(true);
				y5.transform.position = y5t;
			}
			if(PlayerPrefs.GetInt("player6lv", 0) != 0 && !CommonScript.p6questFlg && !y6.activeSelf)
			{
				y6.SetActive(true);
				y6.transform.position = y6t;
			}
			if(PlayerPrefs.GetInt("player7lv", 0) != 0 && !CommonScript.p7questFlg && !y7.activeSelf)
			{
				y7.SetActive(true);
				y7.transform.position = y7t;
			}
			if(PlayerPrefs.GetInt("player8lv", 0) != 0 && !CommonScript.p8questFlg && !y8.activeSelf)
			{
				y8.SetActive(true);
				y8.transform.position = y8t;
			}
			if(PlayerPrefs.GetInt("player9lv", 0) != 0 && !CommonScript.p9questFlg && !y9.activeSelf)
			{
				y9.SetActive(true);
				y9.transform.position = y9t;
			}
			if(PlayerPrefs.GetInt("player10lv", 0) != 0 && !CommonScript.p10questFlg && !y10.activeSelf)
			{
				y10.SetActive(true);
				y10.transform.position = y10t;
			}
			
			
		
		}
	
	}
}
