/*
 * xUnit makes a fresh instance per test, so the constructor resets the static HP counters and
 * rebuilds the scene first. Tests feed key lines to Program.Play, then check velocities,
 * positions, HUD labels and spawn timing. Drop copies a template, since templates sit outside
 * Scene.objects. Hit drops a copy onto a car and expects it gone after one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	public GameTests () {
		Hudscript.P1HP = Hudscript.P2HP = 10;
		Program.Build();
	}

	static GameObject Find (string tag) => GameObject.FindGameObjectWithTag(tag);

	static Vector2 Velocity (string car) => Find(car).GetComponent<Rigidbody2D>().velocity;

	static int HP (string car) => car == "Player1" ? Hudscript.P1HP : Hudscript.P2HP;

	static void At (float x, float y, Vector3 v) {
		// Three decimal places absorb float rounding, such as in -5 / 1.5.
		Assert.Equal(x, v.x, 3);
		Assert.Equal(y, v.y, 3);
	}

	static GameObject Drop (string tag, Vector3 position) {
		var spawner = Find("Spawner").GetComponent<Spawner>();
		var template = new[] { spawner.boost, spawner.block, Find("Player1").GetComponent<P1Control>().mines }.First(t => t.tag == tag);
		return Object.Instantiate(template, position, Quaternion.identity);
	}

	static void Hit (string tag, string car) {
		Drop(tag, Find(car).transform.position);
		Program.Play("1");
		Assert.Null(Find(tag));
	}

	[Theory]
	[InlineData("1, up, left, right ctrl", "Player1", -1, 1)]
	[InlineData("1, s, d, left ctrl", "Player2", 1, -1)]
	public void CarsDriveAndDropMines (string line, string car, float x, float y) {
		Program.Play(line);
		// For Player2, s and d give Vertical2 -1 and Horizontal2 1, hence (0.2, -0.2).
		// Find("Mine") can only see a dropped copy, never the template.
		At(0.2f * x, 0.2f * y, Velocity(car));
		var position = Find(car).transform.position;
		At(position.x - 0.7f, position.y, Find("Mine").transform.position);
	}

	[Theory]
	[InlineData("Player1", "Player2")]
	[InlineData("Player2", "Player1")]
	public void PickupsAndHazardsWithThreeSecondsAfterAHit (string car, string other) {
		Hit("boost", car);
		At(5, 0, Velocity(car));
		At(-5 / 1.5f, 0, Velocity(other));
		// At x -7.5 the car's 1-wide collider overlaps the Back collider, which spans -8.5 to
		// -7.5.
		Find(car).transform.position = new Vector3(-7.5f, 0);
		Program.Play("140");
		Hit("Mine", car);
		Hit("Block", car);
		At(11, 0, Velocity(car));
		Assert.Equal(9, HP(car));
		Program.Play("10");
		Hit("Block", car);
		Hit("Mine", car);
		At(6, 0, Velocity(car));
		Assert.Equal(8, HP(car));
	}

	[Fact]
	public void HudShowsControlsHealthWinnerAndRestarts () {
		Hudscript.Damage1();
		Program.Play("10, up, a");
		Assert.Equal("P1 P2 Move: W/S Brake: A Attack: L Ctrl Move: Up/Down Brake: Left Attack: R Ctrl 9 10 RESTART", string.Join(" ", GUI.texts));
		Hudscript.P1HP = Hudscript.P2HP = 0;
		Program.Play("1");
		Assert.EndsWith("RESTART PLAYER TWO WINS PLAYER ONE WINS", string.Join(" ", GUI.texts));
		// The RESTART token makes GUI.Button with that label return true on this frame.
		Program.Play("1, RESTART");
		Assert.Equal(20, Hudscript.P1HP + Hudscript.P2HP);
		At(0, 1, Find("Player1").transform.position);
		At(0, -1, Find("Player2").transform.position);
		At(0, 0, Velocity("Player1"));
		At(0, 0, Velocity("Player2"));
	}

	class Alternate : System.Random {
		int doubles, ints;
		/// <summary>
		/// NextDouble alternates 0 and 1, so float Range yields min, then max; Next yields max - 1,
		/// then min.
		/// </summary>
		public override double NextDouble () => doubles++ % 2;
		public override int Next (int min, int max) => ints++ % 2 == 0 ? max - 1 : min;
	}

	[Fact]
	public void SpawnerSendsPickupsAndBlocksFromFiveSeconds () {
		Random.random = new Alternate();
		var spawns = "";
		// Only objects exactly at x 7 are recorded. 250 frames of 0.02 s make the five seconds in
		// the test name.
		for (int frame = 1; frame <= 460; frame++) {
			Program.Play("1");
			foreach (var o in Scene.objects.Where(o => o.transform.position.x == 7)) spawns += o.tag + frame + " " + o.transform.position.y + ", ";
		}
		Assert.Equal("boost252 -4.5, Block252 4.5, Block253 -4.5, Block404 4.5, Block405 -4.5, boost452 4.5, boost453 -4.5, ", spawns);
	}

	[Fact]
	public void TrackObjectsScrollLeftUntilTheBackWall () {
		var block = Drop("Block", new Vector3(0, 3));
		Program.Play("1");
		// At -0.1 per frame, 81 frames would reach -8.1, past the Back wall's center at -8.
		At(-0.1f, 3, block.transform.position);
		Program.Play("80");
		Assert.DoesNotContain(block, Scene.objects);
	}

	[Fact]
	public void CarsPassThroughEachOther () {
		// Start is sent only inside Scene.Step, so one frame must run before the pair can be
		// registered.
		Program.Play("1");
		Assert.Contains((Find("Player1").GetComponent<Collider2D>(), Find("Player2").GetComponent<Collider2D>()), Physics2D.ignored);
	}
}
