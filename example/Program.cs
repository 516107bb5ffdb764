// The host's part, which the Unity engine's player would do: launches the game, steps frames at 60
// a second of game time and feeds it the input read from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Launch(1);
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words.Length > 0 ? words[0] : "")
				{
					case "": break;
					case "press": Input.Press(words[1]); break;
					case "hold": Input.Hold(words[1]); break;
					case "release": Input.Release(words[1]); break;
					case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
					case "wait": Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
					case "show": Show(); break;
					default: Console.WriteLine("unknown command: " + line); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine("can't read: " + line);
			}
		}
		if (Application.quitting) Console.WriteLine("quit");
	}

	/// <summary>The build index, then each active object: its position and what its components hold.</summary>
	static void Show()
	{
		Console.WriteLine("in scene " + SceneManager.GetActiveScene().buildIndex);
		foreach (var o in Engine.Live())
		{
			var line = "  " + o.name + " " + o.transform.position;
			var text = o.GetComponent<Text>();
			if (text != null) line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
			var graphic = o.GetComponent<Graphic>();
			if (graphic != null) line += $" alpha {graphic.color.a:0.##}";
			var image = o.GetComponent<Image>();
			if (image != null) line += " sprite " + image.sprite?.name;
			var audio = o.GetComponent<AudioSource>();
			if (audio != null) line += $" clip {audio.clip?.name} volume {audio.volume:0.##}";
			var particles = o.GetComponent<ParticleSystem>();
			if (particles != null) line += $" rate {particles.emission.rate.constantMax:0.#}" + (particles.isPlaying ? " playing" : " stopped");
			Console.WriteLine(line);
		}
	}
}
