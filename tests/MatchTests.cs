/*
 * Drives whole matches through GameTest's launch and menu helpers, then checks the match scene by
 * reading live objects: seats and costumes around the holder, stick input on holder and jets, the
 * countdown and distance readout, obstacle timing and speed, deaths and the result screen, plus
 * music and moving scenery. Each test relies on the fresh launch made in the base constructor.
 * Timing is driven by stepping simulated time with Scenes.Wait, so every assertion sits after a
 * set wait. Sounds are checked through the captured console output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// Looked up by tag on every access, so each use reads the holder of whichever scene is active.
	/// </summary>
	static PlayerHolder Holder => GameObject.FindGameObjectWithTag("PlayerHolder").GetComponent<PlayerHolder>();
	static AudioSource Music => Game.gm_Audio.GetComponent<AudioSource>();

	/// <summary>
	/// The obstacle test treats the last entry of this list as the newest obstacle.
	/// </summary>
	static List<Obstacle> Obstacles() => Engine.Live().Select(o => o.GetComponent<Obstacle>()).Where(o => o != null).ToList();

	/// <summary>An upright obstacle of the emitter's, put where it touches the players near it.</summary>
	static Obstacle Hit(Vector3 position)
	{
		// Clones entry 1 of the emitter's Obstacle array at identity rotation.
		var obstacle = (Obstacle)Object.Instantiate(Find<ObstacleEmitter>().Obstacle[1], position, Quaternion.identity);
		// Two frames pass before returning so that contact with nearby players has been handled by
		// the time callers check Dead.
		Scenes.Wait(2 * Scenes.Frame);
		return obstacle;
	}

	/// <summary>
	/// Distance is the expected seat radius for each player count, checked to three decimals; seats
	/// are 360/count degrees apart, so with 3 players seat 1 sits at a yaw of 120 degrees.
	/// </summary>
	[Theory]
	[InlineData(2, 1.3f)]
	[InlineData(3, 1.8f)]
	[InlineData(4, 2.2f)]
	public void PlayersSitEvenlyAroundTheHolderInTheirCostumes(int count, float distance)
	{
		ToMatch(count);
		Scenes.Wait(0.2f);
		var players = Holder.GetPlayers();
		// Index i matches costume i because Ready gives player n costume n-1; the colour and
		// explosion arrays follow that costume order.
		Color[] colours = { new Color(1, 0, 1), Color.green, Color.red, Color.gray };
		string[] explosions = { "Unicorn_Explosion", "RaindeerExplosion", "FireExplosion", "ElephantExplosion" };
		for (int i = 0; i < count; i++)
		{
			var seat = players[i].transform.position;
			Assert.Equal(distance, seat.magnitude, 3);
			// LookRotation of the seat vector gives its yaw seen from the origin, where the holder
			// sits before any input.
			Assert.Equal(360f / count * i, Quaternion.LookRotation(seat).eulerAngles.y, 1);
			Assert.Equal(colours[i], players[i].GetComponentInChildren<Renderer>().material.color);
			Assert.Equal("Duese_" + (GM_GameManager.Costumes)i, players[i].Duese.name);
			Assert.Contains(players[i].GetComponentsInChildren<Transform>(), t => t.gameObject.name == explosions[i]);
		}
	}

	[Fact]
	public void SticksPushAndTurnTheHolderAndAimTheJets()
	{
		ToMatch(2);
		Scenes.Wait(0.2f);
		var player = Holder.GetPlayers()[0];
		var flame = player.Duese.GetComponentInChildren<ParticleSystem>();
		// Half a right stick for player 1 should move the holder toward positive x, turn it, and
		// point that player's jet along negative x.
		Input.SetAxis("Horizontal_P1", 0.5f);
		Scenes.Wait(0.5f);
		Assert.True(Holder.transform.position.x > 0);
		Assert.NotEqual(0, Holder.transform.rotation.eulerAngles.y);
		Assert.True(player.Duese.transform.forward.x < -0.9f);
		// Half deflection gives an emission rate of 50, and releasing the stick drops it to
		// exactly 0.
		Assert.Equal(50, flame.emission.rate.constantMax, 1);
		Input.SetAxis("Horizontal_P1", 0);
		Scenes.Wait(0.1f);
		Assert.Equal(0, flame.emission.rate.constantMax);
	}

	[Fact]
	public void CountdownThenTheDistanceGrows()
	{
		ToMatch(3);
		Scenes.Wait(0.5f);
		var ui = Game.gm_UI;
		var seen = new List<string>();
		// One sample a second for ten seconds, with "-" for a hidden panel: one hidden second,
		// four of the instruction, then 3, 2, 1, GO, and hidden again.
		for (int i = 0; i < 10; i++)
		{
			seen.Add(ui.panel.gameObject.activeSelf ? ui.text.text : "-");
			Scenes.Wait(1);
		}
		var push = "PUSH YOUR OPPONENTS INTO THE OBSTACLES!";
		Assert.Equal(new[] { "-", push, push, push, push, "3", "2", "1", "GO", "-" }, seen);
		Assert.True(ui.distance.gameObject.activeSelf);
		// Stripping " m" leaves a number; two seconds later it must have grown by 20 to 25
		// percent, e.g. 100 m to about 122 m.
		var before = float.Parse(ui.distance.text.Replace(" m", ""));
		Scenes.Wait(2);
		Assert.InRange(float.Parse(ui.distance.text.Replace(" m", "")) / before, 1.2f, 1.25f);
	}

	[Fact]
	public void ObstaclesComeEveryFewSecondsRiseFasterAndGoAboveHundred()
	{
		ToMatch(2);
		Scenes.Wait(0.1f);
		// Single also asserts that exactly one obstacle exists just after the match starts.
		var first = Obstacles().Single();
		float y = first.transform.position.y, time = Time.time;
		Scenes.Wait(2.5f);
		Assert.Equal(2, Obstacles().Count);
		// Rise speed is height gained over elapsed time, about 10 units a second early on.
		Assert.Equal(10, (first.transform.position.y - y) / (Time.time - time), 1);
		// About 28 seconds in, the newest obstacle should climb at 15 to 16 units a second, and
		// the first, still present then, must be gone three seconds later.
		Scenes.Wait(25);
		var newest = Obstacles().Last();
		(y, time) = (newest.transform.position.y, Time.time);
		Scenes.Wait(1);
		Assert.InRange((newest.transform.position.y - y) / (Time.time - time), 15, 16);
		Assert.Contains(first, Obstacles());
		Scenes.Wait(3);
		Assert.DoesNotContain(first, Obstacles());
	}

	[Fact]
	public void AnObstacleKillsAPlayerAndOppositeSurvivorsAreDrawnIn()
	{
		ToMatch(4);
		Scenes.Wait(0.2f);
		var camera = Camera.main.transform;
		var home = camera.position;
		var players = Holder.GetPlayers();
		// With four players the seat at +x has a yaw of 90 degrees, index 1, so only that player
		// dies.
		var obstacle = Hit(new Vector3(3, 0, 0));
		Assert.True(players[1].Dead);
		Assert.False(players[0].Dead);
		// A killed player is reparented to the obstacle that hit it and rises with it, above y 10
		// three seconds later.
		Assert.Same(obstacle.transform, players[1].transform.parent);
		// A kill slows time to 0.3 and moves the camera; both are back to normal after three
		// seconds.
		Assert.Equal(0.3f, Time.timeScale);
		Assert.NotEqual(home, camera.position);
		Assert.True(players[1].GetComponentsInChildren<ParticleSystem>().Last().isPlaying);
		Assert.Contains("sound headchop", output.ToString());
		Scenes.Wait(3);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(home, camera.position);
		Assert.Contains("sound hit", output.ToString());
		Assert.True(players[1].transform.position.y > 10);
		// Killing the player at -x, index 3, should pull the side survivors, indices 0 and 2, in
		// to radius 1.3, the two-player seat distance.
		Hit(new Vector3(-3, 0, 0));
		Assert.Equal(1.3f, players[0].transform.position.magnitude, 3);
		Assert.Equal(1.3f, players[2].transform.position.magnitude, 3);
		Hit(players[0].transform.position);
		Scenes.Wait(3);
		Assert.Equal(home, camera.position);
	}

	/// <summary>
	/// With two players, z 2 hits only the seat at +z, index 0, leaving Player 2; z 0 at the centre
	/// reaches both seats.
	/// </summary>
	[Theory]
	[InlineData(2, "Player 2 WINS")]
	[InlineData(0, "EVERYBODY DIED")]
	public void LastOneAliveWinsAndStartReturnsToCharacterSelect(float z, string result)
	{
		ToMatch(2);
		// Ten seconds lets the countdown finish before the hit.
		Scenes.Wait(10);
		var ui = Game.gm_UI;
		Hit(new Vector3(0, 0, z));
		Scenes.Wait(1.5f);
		Assert.False(ui.panel.gameObject.activeSelf);
		Scenes.Wait(1.5f);
		Assert.Equal(result, ui.text.text);
		Assert.False(ui.distance.gameObject.activeSelf);
		Assert.True(ui.endText.gameObject.activeSelf);
		Assert.Equal("soundtrack", Music.clip.name);
		// endText goes off half a second after appearing, and Start from player 2 returns to
		// character select with both players still registered.
		Scenes.Wait(0.5f);
		Assert.False(ui.endText.gameObject.activeSelf);
		Press("Start_P2");
		WaitFor(1);
		Assert.True(Game.PlayerExists(1) && Game.PlayerExists(2));
	}

	[Fact]
	public void MusicStartsAfterAMomentAndFadesToWindAndBack()
	{
		// Build index 10 is launched directly; music is unset at 0.1 s and is easterEgg by 0.3 s.
		Scenes.Launch(10);
		Scenes.Wait(0.1f);
		Assert.Null(Music.clip);
		Scenes.Wait(0.2f);
		Assert.Equal("easterEgg", Music.clip.name);
		// One Fade switches to wind at lower volume and changed pitch within 1.1 s; a second
		// restores easterEgg at full volume within 0.6 s.
		Game.gm_Audio.Fade();
		Scenes.Wait(1.1f);
		Assert.Equal("wind", Music.clip.name);
		Assert.InRange(Music.volume, 0.3f, 0.5f);
		Assert.NotEqual(1, Music.pitch);
		Game.gm_Audio.Fade();
		Scenes.Wait(0.6f);
		Assert.Equal("easterEgg", Music.clip.name);
		Assert.Equal(1, Music.volume);
	}

	[Fact]
	public void SceneryMoves()
	{
		var title = Find<TextWiggle>();
		Scenes.Wait(0.8f);
		// Twelve frame-by-frame samples; wiggling means any angle more than 3 degrees off zero
		// either way, as eulerAngles reads a tilt of -1 as 359.
		var angles = Enumerable.Range(0, 12).Select(i => { Scenes.Wait(Scenes.Frame); return title.transform.localRotation.eulerAngles.z; }).ToList();
		Assert.Contains(angles, z => z > 3 && z < 357);
		// Wiggle(false) leaves the title at its current tilt, and it then holds still.
		title.Wiggle(false);
		var still = title.transform.localRotation;
		Assert.NotEqual(0, still.eulerAngles.z);
		Scenes.Wait(0.5f);
		Assert.Equal(still, title.transform.localRotation);
		ToSelect();
		var windmill = Find<Rotator>().transform;
		// After pi seconds the windmill's x angle reads 30 to 40, and after two pi it is back near
		// zero; adding 180 mod 360 puts readings just under 360 and just over 0 into one range.
		Scenes.Wait(Mathf.PI);
		Assert.InRange(windmill.rotation.eulerAngles.x, 30, 40);
		Scenes.Wait(Mathf.PI);
		Assert.InRange((windmill.rotation.eulerAngles.x + 180) % 360, 178, 182);
		// The floating object stays within 5 of y 300 without sitting exactly on it, so it has
		// moved.
		Assert.InRange(Find<UpDownMovement>().transform.position.y, 295, 305);
		Assert.NotEqual(300, Find<UpDownMovement>().transform.position.y);
		Game.gm_Menu.credits.SetAlpha(0.5f);
		Assert.Equal(0.5f, Game.gm_Menu.credits.GetComponentInChildren<Text>().color.a);
		Ready(2);
		var streaks = Find<WindStreaks>().GetComponent<ParticleSystem>();
		Scenes.Wait(0.1f);
		// Wind streak emission starts at 20 to 30 and reaches 495 to 500 ten seconds into the
		// match.
		Assert.InRange(streaks.emission.rate.constantMax, 20, 30);
		Scenes.Wait(10);
		Assert.InRange(streaks.emission.rate.constantMax, 495, 500);
	}
}
