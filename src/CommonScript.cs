/*
 * Ten static flags, p1 to p10, live outside any scene object, so they outlast scene loads; the
 * class has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// シーンをまたいで使うフラグ。キャラクターが修行に出ている間、そのキャラクターのフラグが立つ。
/// </summary>
public class CommonScript : MonoBehaviour {
	public static bool p1questFlg;
	public static bool p2questFlg;
	public static bool p3questFlg;
	public static bool p4questFlg;
	public static bool p5questFlg;
	public static bool p6questFlg;
	public static bool p7questFlg;
	public static bool p8questFlg;
	public static bool p9questFlg;
	public static bool p10questFlg;
}
