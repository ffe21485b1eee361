/*
 * xUnit tests that build the scene with Example.Load, drive it with Example.Play, and read results
 * straight from Engine.scene and the static fields of GeneralScript. Every test begins with
 * NewRound, because the scene and those fields are static and would otherwise carry state over
 * from an earlier test. Objects are looked up by name, so prefab clones count under "Invader" and
 * "CannonBall". Between frames, tests move objects by hand to force overlaps or edge cases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	/// <summary>
	/// Instantiate clones keep the prefab's name, so this finds every spawned invader or ball.
	/// </summary>
	static GameObject[] All(string name) => Engine.scene.Where(g => g.name == name).ToArray();
	static bool Shown(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
	static string Score => GameObject.Find("Score").GetComponent<Text>().text;
	static Transform Cube => GameObject.Find("Cube").transform;
	static void Frames(int n, float horizontal = 0, float fire = 0, float cancel = 0) => Example.Play(n, horizontal, fire, cancel);

	/// <summary>
	/// Load only queues the scene, and one frame builds it and runs Start and one Update.
	/// </summary>
	static void NewRound()
	{
		Example.Load();
		Frames(1);
	}

	/// <summary>
	/// A frame with Fire1 released comes first, so the next press counts as new. Every ball is then
	/// put on the invader, and one more frame lets the overlap fire.
	/// </summary>
	static void Hit(GameObject invader)
	{
		Frames(1);
		Frames(1, 0, 1);
		foreach (var ball in All("CannonBall")) ball.transform.position = invader.transform.position;
		Frames(1);
	}

	static void AssertNewRound()
	{
		Assert.Equal("Score = 0", Score);
		Assert.False(Shown("YOU WIN") || Shown("GAME OVER") || GeneralScript.youWin || GeneralScript.gameOver);
		Assert.Equal(new Vector3(0, -5, 0), Cube.position);
		Assert.Empty(All("CannonBall"));
		Assert.Equal(4, All("Invader").Length);
		foreach (var t in All("Invader").Select(g => g.transform))
		{
			Assert.InRange(t.position.x, GeneralScript.left, GeneralScript.right);
			Assert.InRange(t.position.y, 0, 5);
			Assert.InRange(t.localScale.x, 0.1f, 0.5f);
		}
	}

	/// <summary>
	/// Ten frames with move and fire held must leave every position unchanged.
	/// </summary>
	static void AssertFrozen()
	{
		var before = Engine.scene.Select(g => g.transform.position).ToArray();
		Frames(10, 1, 1);
		Assert.Equal(before, Engine.scene.Select(g => g.transform.position));
	}

	[Fact]
	public void StartsARound()
	{
		NewRound();
		// The half-width is 5 × 16/9 = 80/9, from the camera set up in SampleScene.
		Assert.Equal((-80f / 9, 80f / 9, -5f, 5f), (GeneralScript.left, GeneralScript.right, GeneralScript.bottom, GeneralScript.top));
		AssertNewRound();
	}

	[Fact]
	public void MovesTheCannonBetweenTheEdges()
	{
		NewRound();
		Frames(10, 1);
		// 10 frames × 0.02 s = 0.2 s reaching x = 2 means 10 units per second.
		Assert.Equal(2, Cube.position.x, 3);
		Frames(50, 1);
		Assert.Equal(GeneralScript.right, Cube.position.x);
		Frames(100, -1);
		Assert.Equal(GeneralScript.left, Cube.position.x);
	}

	[Fact]
	public void FiresOneBallAPressThatRisesAndLeavesAtTheTop()
	{
		NewRound();
		Frames(10, 0, 1);
		var ball = Assert.Single(All("CannonBall")).transform;
		var y = ball.position.y;
		Frames(5);
		// 5 frames take 0.1 s and the ball rises 0.1, so it rises one unit per second.
		Assert.Equal(y + 0.1f, ball.position.y, 3);
		Frames(1, 0, 1);
		Assert.Equal(2, All("CannonBall").Length);
		// At x = 100 the ball is off to the side and hits nothing, and y = 4.99 lets one frame
		// carry it out at the top.
		ball.position = new Vector3(100, 4.99f, 0);
		Frames(1, 0, 1);
		Assert.Single(All("CannonBall"));
	}

	[Fact]
	public void InvadersSpinDriftSinkAndTurnTogether()
	{
		NewRound();
		var invaders = All("Invader").Select(g => g.transform).ToArray();
		for (var i = 0; i < 4; i++) invaders[i].position = new Vector3(i, 2, 0);
		Frames(1);
		// One frame sinks 0.02 and turns −2 degrees.
		Assert.Equal(1.98f, invaders[1].position.y, 3);
		Assert.Equal(-2, invaders[1].rotation.angle, 3);
		// x = 20 is past the right edge, so afterwards every invader moves −0.1 per frame.
		invaders[0].position = new Vector3(20, 2, 0);
		Frames(1);
		var xs = invaders.Select(t => t.position.x).ToArray();
		Frames(1);
		for (var i = 0; i < 4; i++) Assert.Equal(xs[i] - 0.1f, invaders[i].position.x, 3);
	}

	[Fact]
	public void HitRemovesBallAndInvaderAndScores()
	{
		NewRound();
		var invaders = All("Invader");
		// The x values are −4, −1, 2 and 2, so only invaders[0] sits at −4.
		for (var i = 0; i < 4; i++) invaders[i].transform.position = new Vector3(i > 1 ? 2 : 3 * i - 4, 2, 0);
		Frames(1, 0, 1);
		Hit(invaders[0]);
		Frames(1);
		Assert.Equal(invaders.Skip(1), All("Invader"));
		Assert.Single(All("CannonBall"));
		Assert.Equal("Score = 1", Score);
	}

	[Fact]
	public void WinsOnceEveryInvaderIsHitThenFreezes()
	{
		NewRound();
		Frames(1, 0, 1);
		foreach (var invader in All("Invader")) Hit(invader);
		Frames(1);
		Assert.True(Shown("YOU WIN"));
		AssertFrozen();
	}

	[Fact]
	public void LosesWhenAnInvaderReachesTheBottomThenFreezes()
	{
		NewRound();
		Frames(1, 0, 1);
		All("Invader")[0].transform.position = new Vector3(8, -4.99f, 0);
		Frames(2);
		Assert.True(Shown("GAME OVER"));
		AssertFrozen();
	}

	[Fact]
	public void CancelStartsANewRound()
	{
		NewRound();
		Hit(All("Invader")[0]);
		// y = −5 is the bottom, but only after the hit.
		All("Invader")[0].transform.position = new Vector3(8, -5, 0);
		Frames(2, 0, 1);
		Frames(1, 0, 0, 1);
		Frames(1);
		AssertNewRound();
	}
}
