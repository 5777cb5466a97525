/*
 * Drives the built game end to end: each test gives Play a script of commands (wait seconds, tap
 * an object by name, show the screen) plus starting PlayerPrefs, then checks the numbered screens,
 * the other printed lines and the prefs file left behind. Prefs entries are an i: or s: key, a
 * tab, then the value. Several expected texts are worked out from the game's numbers, such as an
 * enemy's full hit points, so a change to those formulas breaks them as well as a change to the
 * screens.
 */
using System.Numerics;
using Xunit;

/// <summary>The game run through player.exe as a user runs it.</summary>
public class GameTests
{
	[Fact]
	public void TutorialGreetsANewPlayerThenFadesToMainScene()
	{
		string taps = "tap Canvas;tap Canvas;tap Canvas;tap Canvas;";
		// prefs: null writes no PlayerPrefs file, so the game starts as a new player; five taps
		// lead to screen 2, and eight more taps plus 4.2 seconds reach the main scene.
		Play play = Play.Run("wait 2.1;show;" + taps + "tap Canvas;show;" + taps + taps + "wait 4.2;show", prefs: null);
		Assert.Contains("scene: TutorialScene", play.Screen(1));
		Assert.Contains("tutorialText \"待ってましたよ。\"", play.Screen(1));
		Assert.Contains("tutorialText \"敵をタップするとダメージを", play.Screen(2));
		Assert.Matches("battle .*color \\(0,1,1,1\\)", play.Screen(2));
		Assert.Matches("enemy\\(1\\)\\(Clone\\) .*color \\(1,0,0,1\\)", play.Screen(2));
		Assert.Contains("scene: mainScene", play.Screen(3));
		Assert.Contains("i:tutorial\t1", play.Prefs);

		// Reusing the first run's data folder with prefs null keeps its saved tutorial flag, so
		// the second start goes straight to the main scene.
		Play again = Play.Run("wait 1;show", prefs: null, data: play.Data);
		Assert.Contains("scene: mainScene", again.Screen(1));
	}

	[Fact]
	public void TappingTheEnemyDamagesItAndTheSliderComesBack()
	{
		// "wait x" and "tap bai" only check the error lines; the tap on the enemy is the one hit
		// that is measured.
		Play play = Play.Run("wait 0.1;wait x;tap bai;tap enemy(Clone);show",
			"i:tutorial\t1;i:tekiNum\t10;s:player1damage\t2469120");
		Assert.Contains("no active object: bai", play.Output);
		Assert.Contains("not a number of seconds: x", play.Output);
		Assert.Contains("sound: se_hit", play.Output);
		// With tekiNum 10 the full bar is 1024000, 1000 doubled ten times as in the defeat test's
		// loop; it drops to 900544, a loss of 123456, the number shown as 12万3456.
		Assert.Contains("BossSlider slider 900544/1024000", play.Screen(1));
		Assert.Contains("\"12万3456\"", play.Screen(1));
		Assert.Contains("s:expSum\t6172", play.Prefs);
	}

	[Fact]
	public void SavedSliderComesBackUnchangedAfterAnotherScreen()
	{
		// After the hit the player visits the level-up screen and returns, so the bar must come
		// back from the saved slider key, not refill.
		Play play = Play.Run("wait 0.1;tap enemy(Clone);wait 1;tap levelUp;wait 0.3;tap battle;wait 1;show",
			"i:tutorial\t1;i:tekiNum\t10;s:player1damage\t2469120");
		Assert.Contains("s:slider\t900544", play.Prefs);
		Assert.Contains("BossSlider slider 900544/1024000", play.Screen(1));
	}

	[Fact]
	public void DefeatAdvancesToTheNextEnemy()
	{
		Play play = Play.Run("tap c;wait 0.1;show;wait 3.6;show;wait 3;show",
			"i:tutorial\t1;i:tekiNum\t83;i:player1lv\t1;s:player1damage\t1");
		// After tap c the boss HP frame is gone and the clear sound plays; 3.6 s later the
		// fireworks object and the p1 sprite with alpha 0 are on screen.
		Assert.DoesNotContain("BossHPFrame", play.Screen(1));
		Assert.Contains("sound: se_clear", play.Output);
		Assert.Contains("sound: se_hanabi", play.Output);
		Assert.Contains("hanafubuki(Clone)", play.Screen(2));
		Assert.Contains("p1 sprite p1 at 0,0.9 color (1,1,1,0)", play.Screen(2));

		BigInteger hp = 1000;
		// Hit points of enemy 84: 1000 multiplied once for each index 0 to 83, by 2 up to 49, 3
		// for 50–59, 5 for 60–69, 7 for 70–79 and 11 for 80–83.
		for (int i = 0; i < 84; i++) hp = hp * (i >= 80 ? 11 : i >= 70 ? 7 : i >= 60 ? 5 : i >= 50 ? 3 : 2);
		// Written with "R" in the invariant culture; the slider assertion below expects exactly
		// this text as both value and maximum of a full bar.
		string max = CookieCllikerScript.tekiHp(hp).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		Assert.Contains("scene: mainScene", play.Screen(3));
		Assert.Contains("BossSlider slider " + max + "/" + max, play.Screen(3));
		Assert.Contains("enemy(Clone) sprite enemy0", play.Screen(3));
		Assert.Contains("baiText \"倍速\"", play.Screen(3));
		Assert.Contains("i:tekiNum\t84", play.Prefs);
		Assert.Contains("i:bai\t1", play.Prefs);
	}

	[Fact]
	public void UnlockedHelpersAttackByThemselves()
	{
		string prefs = "i:tutorial\t1;i:tekiNum\t20";
		// Helpers 1 to 9 each get level 1 and damage 1000, and nothing is set for a tenth.
		for (int i = 1; i <= 9; i++) prefs += ";i:player" + i + "lv\t1;s:player" + i + "damage\t1000";
		Play play = Play.Run("wait 4;show", prefs);
		for (int i = 1; i <= 9; i++) Assert.Contains("  p" + i + " sprite", play.Screen(1));
		Assert.DoesNotContain("  p10 sprite", play.Screen(1));
		foreach (string sound in new[] { "se_attack1", "se_attack4", "se_robot", "se_explosion", "se_attack6", "se_attack9" })
			Assert.Contains("sound: " + sound + "\n", play.Output);
		Assert.DoesNotContain("sound: se_attack10", play.Output);
		// 1048576000 is 1000 doubled twenty times, the full bar of enemy 20, so the helpers must
		// have dealt damage within four seconds.
		Assert.DoesNotContain("BossSlider slider 1048576000/", play.Screen(1));
		// The newline makes only an exact zero fail, so any earned experience passes.
		Assert.DoesNotContain("s:expSum\t0\n", play.Prefs);
	}

	[Fact]
	public void LevelUpUnlocksAndLevelsUpWithEnoughExp()
	{
		// Tapping the dimmed lvup3 changes nothing (screens 1 and 2 are equal); two taps on lvup1
		// unlock the first helper and then raise it to Lv2.
		Play play = Play.Run("tap levelUp;wait 0.3;show;tap lvup3;show;tap lvup1;show;tap lvup1;show", "i:tutorial\t1;s:expSum\t30");
		Assert.Contains("exp1 \"開放に必要なEXP：15\"", play.Screen(1));
		// Nothing but the position may follow on the lvup1 line, so unlike lvup3 it carries no
		// dimming colour.
		Assert.Matches("lvup1 sprite lvup1 at [^ ]*\n", play.Screen(1));
		Assert.Matches("lvup3 sprite lvup3 at [^ ]* color \\(0.2,0.2,0.2,1\\)", play.Screen(1));
		Assert.Equal(play.Screen(1), play.Screen(2));
		Assert.Contains("lv1 \"Lv1\"", play.Screen(3));
		Assert.Contains("attack1 \"攻撃力：40\"", play.Screen(3));
		Assert.Contains("name1 \"早苗\"", play.Screen(3));
		Assert.Contains("nakama \"仲間　1/10\"", play.Screen(3));
		Assert.Contains("lv1 \"Lv2\"", play.Screen(4));
		Assert.Contains("attack1 \"攻撃力：43\"", play.Screen(4));
		// 30 EXP covers the unlock at 15 and the level-up, leaving 0 saved; the next cost shown,
		// 17, is what KeikentiryouUp(15) returns.
		Assert.Contains("exp1 \"次のLvまで：17\"", play.Screen(4));
		Assert.Contains("s:expSum\t0\n", play.Prefs);
	}

	[Fact]
	public void QuestSendsAHelperAwayAndBringsItBack()
	{
		// Seven screens: quest list, p1's dialog, after No, after Yes, still the quest scene with
		// 0:30 on its timer 2.1 s after the first battle tap, the main scene without p1, and 31 s
		// later with p1 back.
		Play play = Play.Run("tap quest;wait 0.6;show;tap p1;show;tap noButton;show;tap p1;tap yesButton;show;tap battle;wait 2.1;show;" +
			"tap battle;wait 1;show;wait 31;show",
			"i:tutorial\t1;i:player1lv\t1;s:player1damage\t43;s:expSum\t0");
		Assert.DoesNotContain("  p2 ", play.Screen(1));
		Assert.Contains("Dialog \"早苗でよろしいですか？\\n修行時間：30秒\\n獲得経験値：430\\n成功率：80％\"", play.Screen(2));
		Assert.DoesNotContain("Dialog \"", play.Screen(3));
		Assert.Contains("kaiwa \"＼", play.Screen(4));
		Assert.Contains("scene: questScene", play.Screen(5));
		Assert.Contains("\"0:30\"", play.Screen(5));
		Assert.Contains("scene: mainScene", play.Screen(6));
		Assert.DoesNotContain("  p1 ", play.Screen(6));
		Assert.Contains("  p1 ", play.Screen(7));
		// The outcome is random, so either result passes; the saved experience is checked only on
		// success.
		if (play.Screen(7).Contains("早苗の修行成功！\\n430EXP手に入れた！"))
			Assert.Contains("s:expSum\t43", play.Prefs);
		else
			Assert.Contains("早苗の修行失敗", play.Screen(7));
	}

	[Fact]
	public void MenuSwitchesScreensButNotDuringADefeat()
	{
		// Default prefs; the player visits the levelUp, zukan and quest scenes and returns, and
		// the closing quest tap comes right after tap c, which in the defeat test hides the boss
		// HP frame and plays se_clear, and must not leave the main scene.
		Play play = Play.Run("wait 0.1;show;tap levelUp;wait 0.2;show;tap zukan;wait 0.2;show;tap quest;wait 0.6;show;tap battle;wait 0.6;tap c;tap quest;wait 1;show");
		Assert.DoesNotContain("timeCanvas", play.Screen(1));
		Assert.Contains("screenshot: image.png", play.Output);
		Assert.Contains("scene: levelUpScene", play.Screen(2));
		Assert.Contains("scene: zukanScene", play.Screen(3));
		Assert.Contains("scene: questScene", play.Screen(4));
		Assert.Contains("timeCanvas", play.Screen(4));
		Assert.Contains("scene: mainScene", play.Screen(5));
	}

	[Fact]
	public void SpeedButtonsChangeTime()
	{
		// bai 1 starts at 倍速; one tap shows 通常, after a second tap and 30.1 s Cirno has left its
		// start, and tap c empties the 1000 bar.
		Play play = Play.Run("wait 0.1;show;tap bai;show;tap bai;wait 30.1;show;tap c;show", "i:tutorial\t1;i:bai\t1");
		Assert.Contains("baiText \"倍速\"", play.Screen(1));
		Assert.Contains("baiText \"通常\"", play.Screen(2));
		Assert.DoesNotContain("Cirno sprite cirno at -6,2.5", play.Screen(3));
		Assert.Contains("BossSlider slider 0/1000", play.Screen(4));

		// With 5bai Cirno moves within 12.2 s, while at normal speed it still stands at its start
		// after 59.9 s in the last test.
		Play fast = Play.Run("tap 5bai;wait 12.2;show");
		Assert.DoesNotContain("Cirno sprite cirno at -6,2.5", fast.Screen(1));
	}

	[Fact]
	public void OptionsKeepSoundAndEffectAndPost()
	{
		// Opens zukan, toggles sound, cycles the effect three times, posts to both networks, opens
		// the ad and help pages, pages forward and back, then hits the enemy in battle.
		Play play = Play.Run("tap zukan;wait 0.2;show;tap BGMbutton;tap Effectbutton;show;tap Effectbutton;tap Effectbutton;show;" +
			"tap TwitterLogo_#55acee;tap LINE_icon02;tap osusume;tap HELP;show;tap next3;tap next4;show;tap modoru3;tap modoru2;tap modoru1;show;" +
			"tap battle;wait 0.5;tap enemy(Clone)",
			"i:tutorial\t1;i:tekiNum\t5;i:player1lv\t2;i:player2lv\t1");
		Assert.Contains("ad: show Banner", play.Output);
		Assert.Contains("toubatuNum \"現在の討伐数：5\"", play.Screen(1));
		Assert.Contains("sound: stop bgm_option", play.Output);
		Assert.Contains("bgmText \"サウンド OFF\"", play.Screen(2));
		Assert.Contains("effectText \"エフェクト　中\"", play.Screen(2));
		Assert.Contains("effectText \"エフェクト　大\"", play.Screen(3));
		// Total level 3 is player1lv 2 plus player2lv 1; 5 is tekiNum.
		Assert.Contains("post (Twitter): 現在の総レベル:3,倒した敵の数:5", play.Output);
		Assert.Contains("post (LINE): 現在の総レベル:3,倒した敵の数:5", play.Output);
		Assert.Contains("ad: wall ad shown", play.Output);
		Assert.Contains("hidden", play.Output);
		Assert.Contains("Canvas2(Clone)", play.Screen(4));
		Assert.Contains("modoru3", play.Screen(5));
		Assert.Contains("Canvas1(Clone)", play.Screen(6));
		Assert.Contains("sound: stop bgm_battle", play.Output);
		// With sound switched off the hit prints no se_hit line.
		Assert.DoesNotContain("sound: se_hit", play.Output);
		Assert.Contains("i:bgmStop\t1", play.Prefs);
		Assert.Contains("i:effectFlg\t1", play.Prefs);
	}

	[Fact]
	public void FadeSampleFadesToScene1()
	{
		// FadeSample is passed to player.exe as the starting scene instead of the default.
		Play play = Play.Run("tap FadeButton;wait 1;show;wait 1.1;show", scene: "FadeSample");
		Assert.Contains("scene: FadeSample", play.Screen(1));
		// 1 s in, the fade object's alpha is still a fraction starting with "0."; 2.1 s in, Scene1
		// has loaded.
		Assert.Contains("fade at 0,0 color (0,0,0,0.", play.Screen(1));
		Assert.Contains("scene: Scene1", play.Screen(2));
	}

	[Fact]
	public void EffectsEndAndCirnoMovesAfterAMinute()
	{
		// 100 EXP: unlocking lvup1 spawns kaihouEffect, which is gone 3 s later.
		Play play = Play.Run("tap levelUp;wait 0.3;tap lvup1;show;wait 3;show", "i:tutorial\t1;s:expSum\t100");
		Assert.Contains("kaihouEffect(Clone)", play.Screen(1));
		Assert.DoesNotContain("kaihouEffect(Clone)", play.Screen(2));

		// Cirno stays at its start until the minute: there at 59.9 s, moved by 60.9 s.
		Play cirno = Play.Run("wait 59.9;show;wait 1;show");
		Assert.Contains("Cirno sprite cirno at -6,2.5", cirno.Screen(1));
		Assert.DoesNotContain("Cirno sprite cirno at -6,2.5", cirno.Screen(2));
	}
}
