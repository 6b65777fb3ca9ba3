using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, GM.instance, the scripts' statics): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, through GM in the example host's scene.</summary>
public class JobTests
{
	private static readonly string[] brickPrefabs = { "prefabBrick(Clone)", "balcony(Clone)", "window(Clone)", "farnda(Clone)" };

	/// <summary>A fresh scene from the example host, with empty prefs and the scripts' statics cleared.</summary>
	internal static GM Fresh()
	{
		PlayerPrefs.DeleteAll();
		Bricks.moves = Ball.moves = diamond1.moves = false;
		walls.index = 0;
		Host.Load(Scene.Build);
		return GM.instance;
	}

	internal static List<GameObject> Spawned(params string[] names)
	{
		return Host.Objects.Where(o => names.Contains(o.name)).ToList();
	}

	internal static List<GameObject> SpawnedBricks()
	{
		return Spawned(brickPrefabs);
	}

	[Fact]
	public void Play()
	{
		GM gm = Fresh();
		walls.index = 9;
		gm.play();
		Assert.True(gm.ball.active);
		Assert.Equal(0, walls.index);
		Scene.Wait(1.1f);
		Assert.True(gm.score.active && gm.speedshow.active && gm.timershow.active && gm.timerstart);
		Assert.True(Bricks.moves && Ball.moves && diamond1.moves);
		List<GameObject> bricks = SpawnedBricks();
		Assert.Equal(5, bricks.Count);
		float y = -66f;
		foreach (GameObject brick in bricks)
		{
			Assert.True(brick.transform.position.y > y);
			y = brick.transform.position.y;
		}
		Assert.Equal(y, Assert.Single(Spawned("rocks(Clone)")).transform.position.y);
		List<GameObject> diamonds = Spawned("prefabdimo1(Clone)");
		Assert.InRange(diamonds.Count, 1, 2);
		foreach (GameObject diamond in diamonds)
		{
			GameObject brick = bricks.Single(b => b.transform.position.y + 5f == diamond.transform.position.y);
			Assert.NotEqual(Math.Sign(brick.transform.position.x), Math.Sign(diamond.transform.position.x));
		}
		Assert.Equal(4, Spawned("clowd1(Clone)", "clowd2(Clone)", "clowd3(Clone)", "clowd4(Clone)").Count);
	}
}
