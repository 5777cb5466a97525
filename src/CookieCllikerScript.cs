/*
 * Static helpers for BigInteger values: toJPUnit prints a number with Japanese four-digit units,
 * tekiHp and tekiHpMinusDamege shrink values into float range using a shared scale, and
 * KeikentiryouUp raises a requirement by 15%. tekiHp must run first, because it sets the scale
 * that damage conversion reuses.
 */
using UnityEngine;
using System.Numerics;

/// <summary>
/// 大きな数の計算。日本語の単位での表示、敵HPのスライダー用の値、次のレベルの必要経験値。
/// </summary>
public class CookieCllikerScript : MonoBehaviour {

	//万から無量大数まで(四桁ごと)
	static readonly string[] units = {"", "万", "億", "兆", "京", "垓", "𥝱", "穣", "溝", "澗", "正", "載", "極", "恒河沙", "阿僧祇", "那由他", "不可思議", "無量大数"};

	//floatに収まるように割った10の累乗
	static int scale;

	//一番上の単位とその下の単位で表示する(0の組は出さない)
	public static string toJPUnit(BigInteger num){
		string digits = num.ToString ();
		if(digits.Length <= 4){
			return digits;
		}
		// For 123456789 (9 digits): top = 8 / 4 = 2 and cut = 1, giving "1億", and the next group
		// "2345" adds "2345万", so the result is "1億2345万" and the lower digits are dropped. For
		// 100000 the next group is "0000", so only "10万" is returned.
		int top = System.Math.Min ((digits.Length - 1) / 4, units.Length - 1);
		int cut = digits.Length - top * 4;
		string text = digits.Substring (0, cut) + units [top];
		string lower = digits.Substring (cut, 4).TrimStart ('0');
		if(lower != ""){
			text += lower + units [top - 1];
		}
		return text;
	}

	//敵HPをスライダーの最大値にする(floatを超えるときは10の累乗で割る)
	public static float tekiHp(BigInteger hp){
		string digits = hp.ToString ();
		// Digits beyond 38 become the scale: a 45-digit HP is divided by 10^7.
		scale = System.Math.Max (0, digits.Length - 38);
		return toFloat (digits);
	}

	//ダメージをtekiHpと同じ単位にする
	public static float tekiHpMinusDamege(BigInteger damage){
		return toFloat (damage.ToString ());
	}

	static float toFloat(string digits){
		return (float)double.Parse (digits + "E-" + scale, System.Globalization.CultureInfo.InvariantCulture);
	}

	//次のレベルの必要経験値(15%増し)
	public static BigInteger KeikentiryouUp(BigInteger exp){
		// Integer division truncates: 100 gives 115, and 10 gives 11.
		return exp * 115 / 100;
	}
}
