/*
 * Hides character slots p1 to p10 on the quest screen when Start runs. A slot is deactivated when
 * its saved level is 0 or its CommonScript quest flag is set; the ten checks are independent, so
 * any mix of slots can stay visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestCharacterRenderScript : MonoBehaviour
{
	void Start ()
	{
		// GameObject.Find only returns active objects, so each slot must be active when this runs;
		// the default 0 treats a missing level key like level 0.
		if (PlayerPrefs.GetInt ("player1lv", 0) == 0 || CommonScript.p1questFlg) {
			GameObject.Find ("p1").SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("player2lv", 0) == 0 || CommonScript.p2questFlg) {
			GameObject.Find ("p2").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player3lv", 0) == 0 || CommonScript.p3questFlg) {
			GameObject.Find ("p3").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player4lv", 0) == 0 || CommonScript.p4questFlg) {
			GameObject.Find ("p4").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player5lv", 0) == 0 || CommonScript.p5questFlg) {
			GameObject.Find ("p5").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player6lv", 0) == 0 || CommonScript.p6questFlg) {
			GameObject.Find ("p6").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player7lv", 0) == 0 || CommonScript.p7questFlg) {
			GameObject.Find ("p7").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player8lv", 0) == 0 || CommonScript.p8questFlg) {
			GameObject.Find ("p8").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player9lv", 0) == 0 || CommonScript.p9questFlg) {
			GameObject.Find ("p9").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("player10lv", 0) == 0 || CommonScript.p10questFlg) {
			GameObject.Find ("p10").SetActive (false);
		}
	}
	

	void Update ()
	{

	}

}
