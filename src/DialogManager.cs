/*
 * Builds each dialog as a child of one persistent manager: a Text holding the message, plus Button
 * objects whose listeners destroy the dialog and pass true for yes, or false for no and close.
 * Instance creates the manager on first use and marks it DontDestroyOnLoad, so an open dialog
 * survives scene loads. Labels given to SetLabel stay for every later dialog until they are set
 * again, and each message is also printed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 確認ダイアログ。SetLabelで次のダイアログのボタン名を決め、ShowSelectDialogははい・いいえ、
/// ShowSubmitDialogははいだけのボタンで表示する。閉じるボタンはいいえと同じ。押したら結果を返して閉じる。
/// </summary>
public class DialogManager : MonoBehaviour {

	public delegate void DialogCallback (bool result);

	private static DialogManager instance;

	public static DialogManager Instance {
		get {
			// The manager is created lazily on first access.
			if (instance == null) {
				GameObject obj = new GameObject ("DialogManager");
				DontDestroyOnLoad (obj);
				instance = obj.AddComponent<DialogManager> ();
			}
			return instance;
		}
	}

	private string yesLabel = "OK";
	private string noLabel = "NO";
	private string closeLabel = "Close";

	public void SetLabel (string yes, string no, string close) {
		yesLabel = yes;
		noLabel = no;
		closeLabel = close;
	}

	public void ShowSelectDialog (string message, DialogCallback callback) {
		Show (message, callback, true);
	}

	public void ShowSubmitDialog (string message, DialogCallback callback) {
		Show (message, callback, false);
	}

	private void Show (string message, DialogCallback callback, bool select) {
		//ダイアログはシーンが変わっても消えない
		GameObject dialog = new GameObject ("Dialog");
		dialog.transform.SetParent (transform, false);
		//ボタンはタップ判定(Collider2D)のない画面外に置く
		dialog.transform.position = new Vector2 (0, -100);
		dialog.AddComponent<Text> ().text = message;
		print ("dialog: " + message.Replace ("\n", " "));
		AddButton (dialog, "yesButton", yesLabel, 0, callback, true);
		if (select) {
			AddButton (dialog, "noButton", noLabel, 1, callback, false);
		}
		AddButton (dialog, "closeButton", closeLabel, 2, callback, false);
	}

	private void AddButton (GameObject dialog, string name, string label, int index, DialogCallback callback, bool result) {
		GameObject buttonObject = new GameObject (name);
		buttonObject.transform.SetParent (dialog.transform, false);
		// The buttons sit at x = 0, 1 and 2, so each can be told apart by position.
		buttonObject.transform.position = new Vector2 (index, -100);
		buttonObject.AddComponent<Text> ().text = label;
		// All buttons share one callback and differ only in the result they pass.
		buttonObject.AddComponent<Button> ().onClick.AddListener (() => {
			Destroy (dialog);
			callback (result);
		});
	}
}
