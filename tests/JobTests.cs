/*
 * Runs xUnit tests against GM in the scene Scene.Build makes, moving time only through
 * Host.RunFrame and Scene.Wait, so Invoke calls fall due after a known number of frames. Fresh
 * clears the state a reload keeps, PlayerPrefs and the scripts' static flags, before loading;
 * Playing goes on from Fresh through play(), and most tests start from one of the two. Results are
 * read from PlayerPrefs, active flags, Text contents and the names and positions of the "(Clone)"
 * objects Instantiate adds to Host.Objects. Random draws from an unseeded System.Random, so
 * positions are checked as ranges and relations, not exact values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, GM.instance, the scripts' statics): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, through GM in the example host's scene.</summary>
public class JobTests
{
	/// <summary>
	/// The clone names of every brick kind; SpawnedBricks treats all four as bricks.
	/// </summary>
	private static readonly string[] brickPrefabs = { "prefabBrick(Clone)", "balcony(Clone)", "window(Clone)", "farnda(Clone)" };

	/// <summary>A fresh scene from the example host, with empty prefs and the scripts' statics cleared.</summary>
	internal static GM Fresh()
	{
		// Host.Load keeps PlayerPrefs and static fields, so without these resets one test's
		// progress would carry into the next.
		PlayerPrefs.DeleteAll();
		Bricks.moves = Ball.moves = diamond1.moves = false;
		walls.index = 0;
		Host.Load(Scene.Build);
		return GM.instance;
	}

	internal static List<GameObject> Spawned(params string[] names)
	{
		// Host.Objects holds objects in creation order, so these lists are in spawn order, which
		// Play and LevelLayout use to compare neighbouring bricks.
		return Host.Objects.Where(o => names.Contains(o.name)).ToList();
	}

	internal static List<GameObject> SpawnedBricks()
	{
		return Spawned(brickPrefabs);
	}

	/// <summary>Plays from the start menu, as its button does, and waits for start().</summary>
	internal static GM Playing()
	{
		GM gm = Fresh();
		gm.startmenu.SetActive(false);
		gm.play();
		// 66 frames of 1/60 s, so an Invoke due up to 1.1 s ahead has run.
		Scene.Wait(1.1f);
		return gm;
	}

	internal static bool Moving()
	{
		return Bricks.moves && Ball.moves && diamond1.moves;
	}

	/// <summary>The other side of 0, with 0 counting as left.</summary>
	internal static void AssertOpposite(float brickX, float diamondX)
	{
		// A brick at -13 needs a diamond at x > 0, and a brick at 0 counts as left, so its diamond
		// must also be on the positive side.
		Assert.Equal(brickX <= 0f, diamondX > 0f);
	}

	[Fact]
	public void SceneStart()
	{
		GM gm = Fresh();
		Assert.Same(Host.Objects.Find(o => o.name == "GM").GetComponent<GM>(), gm);
		gm.timerstart = true;
		Host.RunFrame(1f / 60f);
		Assert.False(gm.timerstart);
		Application.LoadLevel(Application.loadedLevel);
		// gm still references the destroyed component, but the overloaded == makes it equal null;
		// Assert.Null, comparing plain references, would not see that.
		Assert.True(gm == null);
		Assert.NotSame(gm, GM.instance);
		Assert.Same(Host.Objects.Find(o => o.name == "GM").GetComponent<GM>(), GM.instance);
	}

	[Fact]
	public void Play()
	{
		GM gm = Fresh();
		// Set nonzero so the next asserts can see play() put it back to 0.
		walls.index = 9;
		gm.play();
		Assert.True(gm.ball.active);
		Assert.Equal(0, walls.index);
		Scene.Wait(1.1f);
		Assert.True(gm.score.active && gm.speedshow.active && gm.timershow.active && gm.timerstart && Moving());
		List<GameObject> bricks = SpawnedBricks();
		Assert.Equal(5, bricks.Count);
		float y = -66f;
		foreach (GameObject brick in bricks)
		{
			// Each brick must lie above the one spawned before it, the first above -66.
			Assert.True(brick.transform.position.y > y);
			y = brick.transform.position.y;
		}
		Assert.Equal(y, Assert.Single(Spawned("rocks(Clone)")).transform.position.y);
		List<GameObject> diamonds = Spawned("prefabdimo1(Clone)");
		Assert.InRange(diamonds.Count, 1, 2);
		foreach (GameObject diamond in diamonds)
		{
			// Exact float match: Single fails unless exactly one brick lies 5 below the diamond.
			GameObject brick = bricks.Single(b => b.transform.position.y + 5f == diamond.transform.position.y);
			AssertOpposite(brick.transform.position.x, diamond.transform.position.x);
		}
		Assert.Equal(4, Spawned("clowd1(Clone)", "clowd2(Clone)", "clowd3(Clone)", "clowd4(Clone)").Count);
	}

	[Fact]
	public void LevelLayout()
	{
		GM gm = Fresh();
		gm.Setup();
		// Slot 0 and every slot that is not a multiple of 5, the challenge and final bricks among them.
		List<GameObject> bricks = SpawnedBricks();
		// Slots 1 to 249 hold 49 multiples of 5, leaving 200; with slot 0 that makes 201.
		Assert.Equal(201, bricks.Count);
		Assert.Equal(48, Spawned("rocks(Clone)").Count);
		List<GameObject> diamonds = Spawned("prefabdimo1(Clone)");
		Assert.Equal(36, diamonds.Count);
		// Each band's gap between the bricks of neighbouring slots.
		int[] slots = Enumerable.Range(0, 250).Where(i => i == 0 || i % 5 != 0).ToArray();
		(int below, float min, float max)[] bands = { (20, 30f, 65f), (50, 20f, 35f), (100, 20f, 30f), (175, 15f, 25f), (250, 15f, 20f) };
		for (int i = 1; i < bricks.Count; i++)
		{
			// bricks[i] belongs to slots[i] because both run in order; gaps across a skipped
			// multiple of 5, such as slot 4 to slot 6, are not checked. Slot 7 after slot 6 takes
			// the first band with below over 7, (20, 30, 65), and 0.01 absorbs float error.
			if (slots[i] == slots[i - 1] + 1)
			{
				(int _, float min, float max) = bands.First(band => slots[i] < band.below);
				Assert.InRange(bricks[i].transform.position.y - bricks[i - 1].transform.position.y, min - 0.01f, max + 0.01f);
			}
		}
		foreach (GameObject diamond in diamonds)
		{
			// A diamond with no brick 5 to 8 below is skipped; with several, Find takes the first
			// in spawn order.
			GameObject brick = bricks.Find(b => diamond.transform.position.y - b.transform.position.y is >= 5f and <= 8f);
			if (brick != null)
			{
				AssertOpposite(brick.transform.position.x, diamond.transform.position.x);
			}
		}
		// One frame gives the behaviours their Start and Update before the Bricks statics are
		// compared.
		Host.RunFrame(1f / 60f);
		// bricks[^1] is the last spawned brick and bricks[4] the one in slot 4.
		Assert.Same(bricks[^1], Bricks.brickfinal);
		Assert.Same(bricks[4], Bricks.brickchallange3);
		Assert.Same(gm.ball, Bricks.ball);
	}

	[Fact]
	public void NextBrickRockAndDiamond()
	{
		GM gm = Fresh();
		Vector3 brick = gm.setupbricks();
		Assert.Equal(13f, Math.Abs(brick.x));
		Assert.InRange(brick.y, -66f, -31f);
		Vector3 rock = gm.setuprocks();
		Assert.Equal(brick.y, rock.y);
		Assert.InRange(rock.x, -2f, 2f);
		Vector3 diamond = gm.setupdiamond();
		Assert.Equal(brick.y + 5f, diamond.y);
		AssertOpposite(brick.x, diamond.x);
		// Together with the rock from setuprocks, this call is expected to make two.
		gm.rock(10, brick.y);
		Assert.Equal(2, Spawned("rocks(Clone)").Count);
		// With the first call this brings the count to 19, so the next is the 20th, the first that
		// sets challange1; the loop after it reaches the 50th call, which sets challange9 once
		// challange8 is set.
		for (int i = 2; i <= 19; i++)
		{
			gm.setupbricks();
		}
		Assert.Equal(0, PlayerPrefs.GetInt("challange1"));
		gm.setupbricks();
		Assert.Equal(1, PlayerPrefs.GetInt("challange1"));
		Assert.True(gm.decribechallimg.active);
		PlayerPrefs.SetInt("challange8", 1);
		for (int i = 21; i <= 50; i++)
		{
			gm.setupbricks();
		}
		Assert.Equal(1, PlayerPrefs.GetInt("challange9"));
	}

	[Fact]
	public void SpeedAndTimer()
	{
		GM gm = Playing();
		// One 50 s frame hands Update the whole 50 s through Time.deltaTime at once.
		Host.RunFrame(50f);
		Assert.Equal(20, gm.movements());
		Assert.Equal("+20", gm.speeds.text);
		Assert.Equal("05", gm.Timer.text);
	}

	[Fact]
	public void PauseResumeAndEscape()
	{
		GM gm = Fresh();
		GameObject[] overlays = { gm.buydiamondscreen, gm.describe, gm.challangemenu };
		foreach (GameObject overlay in overlays)
		{
			overlay.SetActive(true);
		}
		for (int i = 0; i < overlays.Length; i++)
		{
			Scene.Escape();
			// After press i only overlays past index i stay open, so the first press gives false,
			// true, true: Escape closes them in array order, one a press.
			Assert.Equal(overlays.Select((o, j) => j > i), overlays.Select(o => o.active));
		}
		Assert.False(gm.pausemenu.active || gm.exitmenu.active);
		gm.play();
		Scene.Wait(1.1f);
		// In play Escape is expected to open the pause menu and stop all movement; after Paused, a
		// further Escape opens the exit menu.
		Scene.Escape();
		Assert.True(gm.pausemenu.active);
		Assert.False(Moving() || gm.timerstart || gm.exitmenu.active);
		gm.Resumed();
		Assert.True(Moving() && gm.timerstart);
		gm.Paused();
		Scene.Escape();
		Assert.True(gm.exitmenu.active);
	}

	[Fact]
	public void LoseLife()
	{
		GM gm = Playing();
		PlayerPrefs.SetInt("shape", 3);
		PlayerPrefs.SetInt("diamons", 7);
		gm.highscore(12);
		gm.ball.transform.position = new Vector3(1f, 2f, 0f);
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Handheld.Vibrate writes to Console, so output is captured; the finally restores
		// Console.Out even if LoseLife throws, so later tests do not write into this StringWriter.
		Console.SetOut(output);
		try
		{
			gm.LoseLife();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("Vibrate"));
		Assert.Equal(new Vector3(1f, 2f, 0f), Assert.Single(Spawned("kitegragment2(Clone)")).transform.position);
		Assert.False(gm.timershow.active || gm.speedshow.active || gm.score.active || gm.diamo.active || gm.ball.active || Moving());
		Assert.True(gm.gameOver.active);
		// death started at 0 from Fresh.
		Assert.Equal(1, PlayerPrefs.GetInt("death"));
		// 63 frames each: the game over menu is expected by about 1 s, a reload by about 2.1 s.
		Scene.Wait(1.05f);
		Assert.True(gm.GOmenu.active);
		Assert.Equal("7", gm.diamoGOmenu.text);
		Assert.Equal("12", gm.ScoreGOmenu.text);
		Scene.Wait(1.05f);
		Assert.True(gm == null);
		Assert.True(GM.instance.startmenu.active);
	}

	[Fact]
	public void Continue()
	{
		GM gm = Playing();
		// With death already 1, the test expects the continue menu instead of the reload LoseLife
		// leads to from 0.
		PlayerPrefs.SetInt("death", 1);
		gm.LoseLife();
		Scene.Wait(2.1f);
		Assert.True(gm.continuemenu.active);
		gm.continues();
		Assert.False(gm.gameOver.active || gm.continuemenu.active);
		Assert.True(gm.ball.active);
		// 174 then 12 frames: movement is expected back between 2.9 and 3.1 s after continues().
		Scene.Wait(2.9f);
		Assert.False(Moving());
		Scene.Wait(0.2f);
		Assert.True(Moving() && gm.timershow.active && gm.speedshow.active && gm.score.active && gm.diamo.active);
		Assert.False(gm.Timercontinue2.active);
		gm.Paused();
		// One frame after Paused, movement must stay off.
		Host.RunFrame(1f / 60f);
		Assert.False(Moving());
	}

	[Fact]
	public void Replay()
	{
		GM gm = Fresh();
		gm.startmenu.SetActive(false);
		PlayerPrefs.SetInt("diamons", 3);
		gm.reload();
		// The instance is expected to change between 0.9 and 1.1 s; diamons survives because
		// PlayerPrefs outlive the reload.
		Scene.Wait(0.9f);
		Assert.Same(gm, GM.instance);
		Scene.Wait(0.2f);
		Assert.NotSame(gm, GM.instance);
		Assert.True(GM.instance.startmenu.active);
		Assert.Equal(3, PlayerPrefs.GetInt("diamons"));
	}

	[Fact]
	public void Diamonds()
	{
		GM gm = Fresh();
		PlayerPrefs.SetInt("diamons", 4);
		gm.Destroydimons();
		// 4 becomes 5.
		Assert.Equal(5, PlayerPrefs.GetInt("diamons"));
		Assert.Equal("5", gm.diamotxt.text);
	}

	[Fact]
	public void BestScore()
	{
		GM gm = Fresh();
		PlayerPrefs.SetInt("High Score", 40);
		// Without challange5, BestScoreCompletesChallenge6OnlyAfterChallenge5 shows a new best
		// leaves challange6 at 0.
		PlayerPrefs.SetInt("challange5", 1);
		gm.highscore(0);
		Assert.Equal(40, PlayerPrefs.GetInt("High Score"));
		gm.highscore(30);
		Assert.Equal(40, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("challange6"));
		gm.highscore(50);
		Assert.Equal(50, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("challange6"));
		Assert.True(gm.decribechallimg.active);
	}

	[Fact]
	public void Challenges()
	{
		GM gm = Playing();
		(string key, int value, string challenge)[] steps =
		{
			("score30point", 1, "challange2"), ("crushbrick5", 1, "challange3"), ("dimoch4", 5, "challange4"),
			("4games", 4, "challange5"), ("challange7dimo", 3, "challange7"),
		};
		// Each step sets one pref and expects its challenge after a single frame, with the
		// description image still up 0.95 s later and gone by 1.05 s.
		foreach ((string key, int value, string challenge) in steps)
		{
			PlayerPrefs.SetInt(key, value);
			Host.RunFrame(1f / 60f);
			Assert.Equal(1, PlayerPrefs.GetInt(challenge));
			Scene.Wait(0.95f);
			Assert.True(gm.decribechallimg.active);
			Scene.Wait(0.1f);
			Assert.False(gm.decribechallimg.active);
		}
		Assert.Equal("COMPLETED CHALLENGES\n7/10", gm.complatedchallengepush.text);
		Assert.Equal("CHALLENGE 8\nPLAY GAME FOR 120 SEC NOT DIE", gm.nextchallengepush.text);
		// Challenge 8's countdown runs only in play: a pause holds it, and a death starts it again once
		// play resumes, about 3 s after the continue; open at about 119.5 s, done at 120.5 s.
		gm.Paused();
		// 7800 paused frames, far past 120 s.
		Scene.Wait(130f);
		Assert.Equal(0, PlayerPrefs.GetInt("challange8"));
		gm.Resumed();
		Scene.Wait(1f);
		PlayerPrefs.SetInt("death", 1);
		gm.LoseLife();
		Scene.Wait(2.1f);
		gm.continues();
		// With play back about 3 s after continues(), 122.5 s puts the countdown near 119.5 s,
		// still open.
		Scene.Wait(122.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("challange8"));
		Assert.True(gm.timerofchallange8.active);
		Scene.Wait(1.05f);
		Assert.Equal(1, PlayerPrefs.GetInt("challange8"));
		Assert.False(gm.timerofchallange8.active);
		Assert.Equal("COMPLETED CHALLENGES\n8/10", gm.complatedchallengepush.text);
		PlayerPrefs.SetInt("dimoch100", 100);
		Scene.Wait(1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("challange10"));
		Assert.Equal("COMPLETED CHALLENGES\n10/10", gm.complatedchallengepush.text);
	}

	[Fact]
	public void BallShape()
	{
		GM gm = Fresh();
		for (int shape = 1; shape <= 17; shape++)
		{
			PlayerPrefs.SetInt("shape", shape);
			Host.RunFrame(1f / 60f);
			gm.checkkiteshape();
			// Shapes past 13 reuse the art 10 lower: shape 15 expects "b5" and "kitegragment4",
			// shape 1 "b1" and "kitegragment".
			int like = shape <= 13 ? shape : shape - 10;
			Assert.Equal("b" + like, gm.ball.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(like == 1 ? "kitegragment" : "kitegragment" + (like - 1), gm.kitegragment.name);
		}
	}

	[Fact]
	public void WallTint()
	{
		GM gm = Fresh();
		for (int i = 1; i <= 135; i++)
		{
			// wall() is expected to count 1 to 135, then wrap to 0.
			Assert.Equal(i, gm.wall());
		}
		Assert.Equal(0, gm.wall());
		walls.index = 4;
		Assert.Equal(new Color(1f, 1f, 1f, 1f), gm.color());
		Color last = gm.color();
		// Each band of ten from 5 to 124 keeps one tint, unlike the band before; band 5 compares
		// index 5 with 14. Index 4 is white, and 130 differs from the last band and is expected to
		// reset walls.index to 0.
		for (int band = 5; band < 125; band += 10)
		{
			walls.index = band;
			Color tint = gm.color();
			walls.index = band + 9;
			Assert.Equal(tint, gm.color());
			Assert.NotEqual(last, tint);
			last = tint;
		}
		walls.index = 130;
		Assert.NotEqual(last, gm.color());
		Assert.Equal(0, walls.index);
	}

	[Fact]
	public void Clouds()
	{
		GM gm = Fresh();
		// Index 0 gives the zero vector and index 5 repeats index 4.
		Assert.Equal(new Vector3(), gm.clowd1in(0));
		Assert.Equal(new Vector3(2.9f, 20f, 4f), gm.clowd1in(1));
		Assert.Equal(new Vector3(-4.4f, 24f, 4f), gm.clowd1in(2));
		Assert.Equal(new Vector3(3.1f, 15f, 4f), gm.clowd1in(3));
		Assert.Equal(new Vector3(1.11f, 30f, 4f), gm.clowd1in(4));
		Assert.Equal(new Vector3(1.11f, 30f, 4f), gm.clowd1in(5));
	}
}

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void GetxlocNeverGivesMoreThanThreeInARowOnOneSide()
	{
		GM gm = JobTests.Fresh();
		float x = -13f;
		int run = 0;
		for (int i = 0; i < 1000; i++)
		{
			float next = gm.Getxloc(x);
			Assert.Equal(13f, Math.Abs(next));
			// The run counts draws on one side; the starting -13 is not counted, so the test fails
			// on the fourth equal draw in a row.
			run = next == x ? run + 1 : 1;
			Assert.True(run <= 3, "four in a row on one side");
			x = next;
		}
	}

	[Fact]
	public void SetupbricksChallengesNeedTheirCountAndComeOnce()
	{
		GM gm = JobTests.Fresh();
		for (int i = 1; i <= 50; i++)
		{
			gm.setupbricks();
			// challange1 appears at the 20th call and stays set.
			Assert.Equal(i >= 20 ? 1 : 0, PlayerPrefs.GetInt("challange1"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("challange9"));
		// Setting challange8 after the 50th call is too late: the 51st call leaves challange9 at
		// 0.
		PlayerPrefs.SetInt("challange8", 1);
		gm.setupbricks();
		Assert.Equal(0, PlayerPrefs.GetInt("challange9"));
		// challange1 stays 1 across the reload, and 20 calls on the new instance are expected not
		// to bring the description image back.
		Application.LoadLevel(Application.loadedLevel);
		for (int i = 1; i <= 20; i++)
		{
			GM.instance.setupbricks();
		}
		Assert.False(GM.instance.decribechallimg.active);
	}

	[Fact]
	public void DeathsCountChallengesAndPickReloadOrContinue()
	{
		GM gm = JobTests.Playing();
		PlayerPrefs.SetInt("death", 1);
		PlayerPrefs.SetInt("challange7dimo", 2);
		gm.LoseLife();
		// With death at 1 this loss is expected to leave 4games at 0 and clear challange7dimo from
		// 2.
		Assert.Equal(0, PlayerPrefs.GetInt("4games"));
		Assert.Equal(0, PlayerPrefs.GetInt("challange7dimo"));
		Scene.Wait(2.1f);
		Assert.Same(gm, GM.instance);
		Assert.True(gm.continuemenu.active);
		Assert.False(gm.GOmenu.active);
		PlayerPrefs.SetInt("challange4", 1);
		PlayerPrefs.SetInt("challange7dimo", 3);
		// With challange4 set, the second loss is expected to count 4games and keep challange7dimo
		// at 3, then reload instead of offering a continue.
		gm.LoseLife();
		Assert.Equal(1, PlayerPrefs.GetInt("4games"));
		Assert.Equal(3, PlayerPrefs.GetInt("challange7dimo"));
		Scene.Wait(2.1f);
		Assert.True(gm == null);
	}

	[Fact]
	public void BestScoreCompletesChallenge6OnlyAfterChallenge5()
	{
		GM gm = JobTests.Fresh();
		gm.highscore(50);
		Assert.Equal(50, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("challange6"));
		Assert.False(gm.decribechallimg.active);
	}

	[Fact]
	public void ChallengesWaitForTheStartMenuAndTheirPredecessors()
	{
		GM gm = JobTests.Fresh();
		PlayerPrefs.SetInt("score30point", 1);
		// While the start menu is up, score30point is expected not to complete challange2.
		Scene.Wait(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("challange2"));
		gm.startmenu.SetActive(false);
		PlayerPrefs.SetInt("score30point", 0);
		PlayerPrefs.SetInt("4games", 4);
		// 4games at 4 without challange4 leaves challange5 at 0, and 121 s outside play leaves
		// challange8 and its timer off.
		Scene.Wait(121f);
		Assert.Equal(0, PlayerPrefs.GetInt("challange5"));
		Assert.Equal(0, PlayerPrefs.GetInt("challange8"));
		Assert.False(gm.timerofchallange8.active);
	}

	[Fact]
	public void OverlaysBlockResumePlayAndContinue()
	{
		GM gm = JobTests.Fresh();
		gm.gameOver.SetActive(true);
		// An open game over screen is expected to block Resumed; an open exit menu then blocks
		// play and continues for 3.1 s.
		gm.Resumed();
		Assert.False(JobTests.Moving() || gm.timerstart);
		gm.gameOver.SetActive(false);
		gm.exitmenu.SetActive(true);
		gm.play();
		gm.continues();
		Scene.Wait(3.1f);
		Assert.False(gm.ball.active || gm.score.active || JobTests.Moving());
	}

	[Fact]
	public void SpeedRisesAfter100SecondsOfRunningTimeOnly()
	{
		GM gm = JobTests.Playing();
		gm.Paused();
		// A paused 150 s frame leaves speed at 20.
		Host.RunFrame(150f);
		Assert.Equal(20, gm.movements());
		gm.Resumed();
		Host.RunFrame(99f);
		Assert.Equal(20, gm.movements());
		// 99 running seconds keep 20; 1.5 more pass 100 and give 22.
		Host.RunFrame(1.5f);
		Assert.Equal(22, gm.movements());
		Assert.Equal("+22", gm.speeds.text);
	}
}
