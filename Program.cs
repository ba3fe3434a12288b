/*
 * Builds a two-car scene on the engine in UnityEngine, then replays standard input line by line.
 * Play turns a line's keys into axis values and key-downs and steps the scene for the given number
 * of frames. Main then prints the GUI labels and each object's tag and position. Templates are
 * taken out of the scene list, so only their copies are stepped.
 */
using System;
using System.Linq;
using UnityEngine;

public class Program {
	/// <summary>
	/// Read in triples: an axis name, then the key that adds 1, then the key that subtracts 1.
	/// </summary>
	static string[] axes = { "Vertical", "up", "down", "Horizontal", "right", "left", "Vertical2", "w", "s", "Horizontal2", "d", "a" };

	static GameObject Make (string tag, float x, float y, float width, float height) {
		var o = new GameObject { tag = tag };
		o.transform.position = new Vector3(x, y);
		// Width 0 adds no collider, as for HUD and Spawner.
		if (width > 0) o.AddComponent<Collider2D>().size = new Vector2(width, height);
		Scene.objects.Add(o);
		return o;
	}

	static GameObject Template (string tag, float size) {
		var o = Make(tag, 0, 0, size, size);
		o.AddComponent<Objectmove>();
		Scene.objects.Remove(o);
		return o;
	}

	public static void Build () {
		Scene.objects.Clear();
		Scene.invokes.Clear();
		Scene.time = 0;
		var car1 = Make("Player1", 0, 1, 1, 0.5f);
		var car2 = Make("Player2", 0, -1, 1, 0.5f);
		var p1 = car1.AddComponent<P1Control>();
		var p2 = car2.AddComponent<P2Control>();
		p1.car2 = car2.AddComponent<Rigidbody2D>();
		p2.car1 = car1.AddComponent<Rigidbody2D>();
		p1.speed = p2.speed = 10;
		p1.boost = p2.boost = 250;
		p1.slow = p2.slow = -250;
		p1.mines = p2.mines = Template("Mine", 0.3f);
		car2.AddComponent<ignoreCollison>().Car1 = car1.transform;
		Make("Back", -8, 0, 1, 10);
		Make("HUD", 0, 0, 0, 0).AddComponent<Hudscript>();
		var spawner = Make("Spawner", 0, 0, 0, 0).AddComponent<Spawner>();
		spawner.boost = Template("boost", 0.5f);
		spawner.block = Template("Block", 0.5f);
	}

	public static void Play (string line) {
		var keys = line.Split(", ");
		for (int i = 0; i < axes.Length; i += 3)
			Input.axes[axes[i]] = (keys.Contains(axes[i + 1]) ? 1 : 0) - (keys.Contains(axes[i + 2]) ? 1 : 0);
		Input.down.UnionWith(keys);
		// keys[0] must parse as an integer. Down is cleared after the first step, so key-downs
		// last one frame, but with zero or fewer frames they stay set into the next line.
		for (int frame = int.Parse(keys[0]); frame > 0; frame--) {
			Scene.Step();
			Input.down.Clear();
		}
	}

	public static void Main () {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Play(line);
			Console.WriteLine(string.Join(" ", GUI.texts));
			Console.WriteLine(string.Join(" ", Scene.objects.Select(o => o.tag + " " + o.transform.position)));
		}
	}
}
