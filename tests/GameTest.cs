using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the game afresh through the example's scenes, with what it prints kept.</summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Scenes.Launch(1);
	}

	protected static GM_GameManager Game => GM_GameManager.instance;
	protected static int Scene => SceneManager.GetActiveScene().buildIndex;

	protected static void Press(string button, float seconds = 0.1f)
	{
		Input.Press(button);
		Scenes.Wait(seconds);
	}

	/// <summary>Runs frames until the scene has loaded and started, for ten seconds at most.</summary>
	protected static void WaitFor(int scene)
	{
		for (int i = 0; i < 600 && Scene != scene; i++) Scenes.Wait(Scenes.Frame);
		Scenes.Wait(Scenes.Frame);
	}

	protected static T Find<T>() => Engine.Live().Select(o => o.GetComponent<T>()).First(c => c != null);
	protected static float Y(Component c) => ((RectTransform)c.transform).anchoredPosition.y;

	/// <summary>Into character select, past the moment in which it gives back the slots of joined players.</summary>
	protected static void ToSelect()
	{
		Press("Start_P1");
		WaitFor(1);
		Scenes.Wait(0.2f);
	}

	/// <summary>Players 1 to count join, player n in the n-th costume, and all get ready.</summary>
	protected static void Ready(int count)
	{
		for (int i = 1; i <= count; i++) Press("Start_P" + i);
		for (int i = 1; i <= count; i++) Game.SetPlayerSkin(i, (GM_GameManager.Costumes)(i - 1));
		Scenes.Wait(1);
		for (int i = 1; i <= count; i++) Press("Submit_P" + i);
		WaitFor(2);
	}

	protected static void ToMatch(int count)
	{
		ToSelect();
		Ready(count);
	}
}
