/*
 * Drives the game scene through the example's text commands (load, play, wait, click, touch) and
 * checks the result screens, their labels and the PlayerPrefs saves after each kind of ending.
 * Each test starts from TestWorld.Reset. Play then goes through the menu into a mode, and
 * KillEnemies, KillPlayer or EndMatch forces the ending before the assertions. The helpers reach
 * the game through static instance singletons. Drop chances in the data from GameData.Load() are
 * raised for a test and set back in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene's flow as the example plays it: loading, the end of each game, the result screens, their saves
// and popups.
public class GameFlowTests
{
	static GameUIController UI { get { return GameUIController.instance; } }

	// From the menu (which fills the player's plane), starts a game through the example and waits out the loading.
	static void Play(string game)
	{
		// Level 0 is the menu, and "wait 4" outlasts the loading screen, which the first test
		// finds gone after four seconds.
		TestWorld.Do("load 0");
		TestWorld.Do("play " + game);
		TestWorld.Do("wait 4");
	}

	// The player, at full health, shoots down every enemy plane and building.
	static void KillEnemies()
	{
		// The player is topped up first, so they are at full health when the last enemy falls.
		plane_smothfollow.instance.curhp = plane_smothfollow.instance.maxhp;
		// ToList copies the targets first, so the loop is not walking the pool's own collection
		// while hurt may change it.
		foreach (AIController ai in AIPool.instance.alltargets().ToList())
		{
			// Indexes below FriendPool.indexbase are enemies, so the player's teammates are left
			// alone.
			if (ai.TypeIndex < FriendPool.indexbase)
				ai.hurt(1000000, -1);
		}
		TestWorld.Do("wait 0.1");
	}

	// Level 1 won, its first part drop made certain.
	static void WinLevel1WithPart()
	{
		DropItem drop = GameData.Load().levels[1].dropitem[0];
		// Setting the chance to 100 makes the drop certain, and the finally block puts it back to
		// 30 even if Play or KillEnemies throws.
		drop.gailv = 100;
		try
		{
			Play("level 1");
			KillEnemies();
		}
		finally
		{
			drop.gailv = 30;
		}
	}

	static void KillPlayer()
	{
		plane_smothfollow.instance.hurt(1000000, 0);
		TestWorld.Do("wait 0.1");
	}

	// Sets every plane's counts, then lets the match clock run out.
	static void EndMatch(TasksController.ModeTime clock, int playerkills, params int[] aicounts)
	{
		// Enemies come first, then friends. aicounts holds one (kills, deaths) pair per plane in
		// that order, and planes past its end get 0 and 0. For example, 3, 2, 3, 1, 5, 4 gives the
		// first three planes 3/2, 3/1 and 5/4.
		List<planefightinfo> all = AIPool.instance.GetFightInfo().Concat(FriendPool.instance.GetFightInfo()).ToList();
		for (int i = 0; i < all.Count; i++)
		{
			all[i].selfinfo.killnum_plane = 2 * i < aicounts.Length ? aicounts[2 * i] : 0;
			all[i].selfinfo.diednum = 2 * i < aicounts.Length ? aicounts[2 * i + 1] : 0;
		}
		plane_smothfollow.instance.fightinfo.killnum_plane = playerkills;
		// TimeCal is the time left on the clock, so 0.01 runs out within the following 0.1 s wait.
		clock.TimeCal = 0.01f;
		TestWorld.Do("wait 0.1");
	}

	static void Click(string name)
	{
		// Do returns null when a command succeeds, so any other answer fails the test.
		Assert.Null(TestWorld.Do("click " + name));
	}

	[Fact]
	public void LoadingThenMusicIntroAndHud()
	{
		TestWorld.Reset();
		TestWorld.Do("load 0");
		TestWorld.Do("play level 0");
		TestWorld.Do("wait 1");
		Assert.InRange(GameLoad.curprogress, 28, 32);
		Assert.Equal(GameLoad.curprogress + "%", UI.loadui.percentlabel.text);
		Assert.False(UI.mainui.active);
		TestWorld.Do("wait 3");
		Assert.False(UI.loadui.gameObject.active);
		Assert.Equal("Game_BG", AudioController.instance.channels[1].clip.name);
		Assert.Equal("Engine", AudioController.instance.channels[2].clip.name);
		Assert.True(UI.interui.active);
		Assert.True(UI.mainui.active);
		Click("interui");
		Assert.False(UI.interui.active);
		Assert.Equal(GameUIState.mainui, gamebackctl.instance.curstate);
	}

	[Fact]
	public void LevelWonShowsAndSavesRewardsStarsAndPart()
	{
		TestWorld.Reset();
		WinLevel1WithPart();
		ResultUI_level_win win = UI.levelwinui;
		Assert.True(win.gameObject.active);
		Assert.Equal("1. complete the level", win.taskstarlabel[0].text);
		// A won level pays 100 exp and 250 coins, so the save's coins go from 200 to 450.
		Assert.Equal("100", win.explabel.text);
		Assert.Equal("250", win.moneylabel.text);
		TestWorld.Do("wait 1.5");
		Assert.All(win.upstarflag, s => Assert.True(s.enabled));
		Assert.Equal(100, PlayerPrefs.GetInt("exp"));
		Assert.Equal(450, PlayerPrefs.GetInt("coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("piecenum6"));
		// Each digit below the leading 1 holds one level's stars, with level i at 10^i, so level
		// 1's three stars make 1000000 + 30.
		Assert.Equal(1000030, PlayerPrefs.GetInt("biglevel0"));
		Assert.Equal(2, PlayerPrefs.GetInt("curlevel"));
		Assert.Equal(1f, win.ratewi.alpha);
		Click("rateclosebtn");
		// Next returns to the menu (scene 0) and asks it to open the level list.
		Click("nextbtn");
		Assert.Equal(BeginShow.level, MenuUIController.beginshow);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelLostPaysShareAndRetrySpendsEnergy()
	{
		TestWorld.Reset();
		Play("level 1");
		KillPlayer();
		ResultUI_level_lose lose = UI.levelloseui;
		Assert.True(lose.gameObject.active);
		// No task met: the level is not completed, the fighters fly on, no hp left.
		Assert.Equal("80", lose.explabel.text);
		Assert.Equal("200", lose.moneylabel.text);
		Assert.Equal(80, PlayerPrefs.GetInt("exp"));
		// Play already spent 5 energy. The retry spends another 5 and reloads scene 2, the game.
		Assert.Equal(25, PlayerPrefs.GetInt("energy"));
		Click("retrybtn");
		Assert.Equal(20, PlayerPrefs.GetInt("energy"));
		Assert.Equal(2, Application.loadedLevel);
		TestWorld.Do("wait 0.1");
		Assert.True(UI.loadui.gameObject.active);
		Assert.False(GlobalInf.gameover);
	}

	[Fact]
	public void FreeForAllEndsWhenTimeRunsOutAndPaysByRank()
	{
		TestWorld.Reset();
		Play("ffa 0");
		// With one second left, the game is still running after 0.9 s and is over after 1.1 s.
		TasksController.instance.freeforall.TimeCal = 1;
		plane_smothfollow.instance.fightinfo.killnum_plane = 9;
		TestWorld.Do("wait 0.9");
		Assert.False(UI.ffaui.gameObject.active);
		TestWorld.Do("wait 0.2");
		ResultUIFFA ffa = UI.ffaui;
		Assert.True(ffa.gameObject.active);
		Assert.Equal("1. You", ffa.rateinfo[0].name.text);
		Assert.Equal("200", ffa.explabel.text);
		Assert.Equal("600", ffa.moneylabel.text);
		Assert.Equal("3", ffa.diamondlabel.text);
		// This is the 200 starting coins plus the 600 shown.
		Assert.Equal(800, PlayerPrefs.GetInt("coin"));
		// The video icon pays the coins and gems shown once more.
		TestWorld.Do("touch began 790 470");
		Assert.Equal(1400, PlayerPrefs.GetInt("coin"));
		// This is 20 starting gems plus 3, plus 3 more from the video.
		Assert.Equal(26, PlayerPrefs.GetInt("diamond"));
	}

	[Fact]
	public void TeamWinsOnKillsAndPaysWinRewards()
	{
		TestWorld.Reset();
		Play("team 0");
		// The player has 2 kills and every other plane 0, so the friendly team wins 2 to 0.
		EndMatch(TasksController.instance.teamdeathmatch, 2);
		ResultUITDM tdm = UI.tdmui;
		Assert.True(tdm.titlename.active);
		Assert.Equal("Score:2", tdm.friScore.text);
		Assert.Equal("1. You", tdm.infoLabelsFri[0].name.text);
		Assert.Equal("250", tdm.explabel.text);
		Assert.Equal("4", tdm.diamondlabel.text);
		Assert.Equal(250, PlayerPrefs.GetInt("exp"));
	}

	[Fact]
	public void SurvivalEndsWhenPlayerDiesAndPaysByWave()
	{
		TestWorld.Reset();
		Play("survival 0");
		KillEnemies();
		// Clearing the first wave makes curwave 1, and dying in the next wave shows wave 2 and
		// saves 2 as the best.
		Assert.Equal(1, TasksController.instance.curwave);
		KillPlayer();
		ResultUISur sur = UI.surui;
		Assert.Equal("2", sur.wavelabel.text);
		Assert.Equal("50", sur.explabel.text);
		Assert.Equal("160", sur.moneylabel.text);
		Assert.Equal("1", sur.diamondlabel.text);
		Assert.Equal(2, PlayerPrefs.GetInt("surbestwave0"));
	}

	[Fact]
	public void RankPopupOnceAndPartPopupFromItem()
	{
		TestWorld.Reset();
		// The starting 150 exp plus the level's 100 reaches the next rank, whose popup comes half
		// a second after the win screen.
		PlayerPrefs.SetInt("exp", 150);
		WinLevel1WithPart();
		Assert.False(UI.rankui.gameObject.active);
		TestWorld.Do("wait 0.5");
		Assert.True(UI.rankui.gameObject.active);
		Assert.Equal("2.Airman", UI.rankui.rankflag.spriteName);
		Click("closebtn");
		TestWorld.Do("wait 3");
		Assert.False(UI.rankui.gameObject.active);
		// Tapping the dropped part opens its details and takes over the back button.
		Click("getpiece0");
		Assert.True(UI.pieceui.gameObject.active);
		Assert.Equal("Fighter Piece", UI.pieceui.namelabel.text);
		Assert.Equal(GameUIState.pieceui, gamebackctl.instance.curstate);
	}

	[Fact]
	public void WonStarsGoInTheGroupDigitsKeepTheBestAndOpenTheNextGroup()
	{
		TestWorld.Reset();
		// Levels 0 to 4 hold 3 stars each and level 5 has none, so winning level 5 with three
		// stars adds 300000.
		PlayerPrefs.SetInt("biglevel0", 1033333);
		PlayerPrefs.SetInt("curlevel", 5);
		Play("level 5");
		KillEnemies();
		Assert.Equal(1333333, PlayerPrefs.GetInt("biglevel0"));
		// A one-star result does not lower a level's stored three stars.
		GamePlayerprefs.instance.save_level_info(new bool[] { true, false, false });
		Assert.Equal(1333333, PlayerPrefs.GetInt("biglevel0"));
		// The next group opens by stars when the menu reads the levels (MenuPlayerprefs.readAllLevel).
		Assert.Equal(0, PlayerPrefs.GetInt("biglevel1"));
		TestWorld.Do("load 0");
		// Six levels at 3 stars make 18, which opens group 1 as a bare 1000000, and the next level
		// becomes 6.
		Assert.Equal(18, MenuPlayerprefs.instance.GetAllstar());
		Assert.Equal(1000000, MenuPlayerprefs.instance.biglevelinfo[1]);
		Assert.Equal(6, MenuPlayerprefs.instance.curgamelevel);
	}

	[Fact]
	public void LostLevelShareFollowsTasksMet()
	{
		TestWorld.Reset();
		Play("level 0");
		KillPlayer();
		// Only the time task is met: 30% of 80 exp.
		Assert.Equal("24", UI.levelloseui.explabel.text);
		LevelStar time = TasksController.instance.StarList[2];
		// Two met time stars and one empty star give 2 × 30% of 80, which is 48.
		TasksController.instance.StarList = new LevelStar[] { time, time, new LevelStar() };
		UI.levelloseui.initinfo();
		Assert.Equal("48", UI.levelloseui.explabel.text);
	}

	[Fact]
	public void TeamNilNilIsALossWithLossRewards()
	{
		TestWorld.Reset();
		Play("team 0");
		EndMatch(TasksController.instance.teamdeathmatch, 0);
		ResultUITDM tdm = UI.tdmui;
		Assert.False(tdm.titlename.active);
		Assert.True(tdm.falsename.enabled);
		Assert.False(tdm.diamondobj.active);
		// The player is last of five friends with no kills: ratio 0.4 of the loss exp 100.
		Assert.Equal("40", tdm.explabel.text);
	}

	[Fact]
	public void FreeForAllSortsByKillsThenDeathsAndPaysTheRank()
	{
		TestWorld.Reset();
		DropItem drop = GameData.Load().ffa[0].challdata.dropitem;
		drop.gailv = 100;
		try
		{
			Play("ffa 0");
			// The pairs give 3/2, 3/1 and 5/4. Most kills ranks first (5/4), fewer deaths breaks
			// the 3-kill tie (3/1 before 3/2), and the player's 2 kills come fourth.
			EndMatch(TasksController.instance.freeforall, 2, 3, 2, 3, 1, 5, 4);
			ResultUIFFA ffa = UI.ffaui;
			string[] rows = ffa.rateinfo.Take(4).Select(r => r.name.text).ToArray();
			Assert.Equal(new[] { "1. Cobra", "2. Falcon", "3. Viper", "4. You" }, rows);
			Assert.Equal("100", ffa.explabel.text);
			// Even with the drop certain, fourth place gets no part.
			Assert.False(ffa.pieceobj.active);
			// Last of twelve, outside the ten rows shown: the last ratio, 0.4, and no part.
			TestWorld.Reset();
			Play("ffa 0");
			AIPool.instance.spawnplanes(2);
			// Eleven pairs of 1 kill and 1 death leave the player, with no kills, in last place.
			EndMatch(TasksController.instance.freeforall, 0, Enumerable.Repeat(1, 22).ToArray());
			Assert.DoesNotContain(UI.ffaui.rateinfo, r => r.name.text.EndsWith("You"));
			Assert.Equal("80", UI.ffaui.explabel.text);
			Assert.False(UI.ffaui.pieceobj.active);
		}
		finally
		{
			drop.gailv = 25;
		}
	}

	[Fact]
	public void SurvivalKeepsTheBestWave()
	{
		TestWorld.Reset();
		PlayerPrefs.SetInt("surbestwave0", 5);
		Play("survival 0");
		KillPlayer();
		// Dying early neither shows nor saves a best lower than the stored 5.
		Assert.Equal("5", UI.surui.bestlabel.text);
		Assert.Equal(5, PlayerPrefs.GetInt("surbestwave0"));
	}

	[Fact]
	public void RetryWithTooLittleEnergyGoesToTheEnergyScreen()
	{
		TestWorld.Reset();
		PlayerPrefs.SetInt("energy", 8);
		Play("level 1");
		KillPlayer();
		Click("retrybtn");
		// Play spent 5 of the 8 energy. With 3 left, the retry cannot pay 5, so it spends nothing
		// and sends the menu to its energy screen.
		Assert.Equal(3, PlayerPrefs.GetInt("energy"));
		Assert.Equal(BeginShow.level_energy, MenuUIController.beginshow);
		Assert.Equal(0, Application.loadedLevel);
	}
}
