// The host's part for the tests: each test starts from a reset engine and the game's statics as they are at
// launch, builds its scenes through the example's builders and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static Dictionary<FieldInfo, object> launchValues;

	protected GameTest()
	{
		Host.Reset();
		Host.echo = false;
		Host.sceneLoader = Scenes.Load;
		restoreStatics();
	}

	// The game keeps its state in statics; they go back to their values at launch.
	static void restoreStatics()
	{
		if (launchValues == null)
		{
			launchValues = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(Constant).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) launchValues[f] = copy(f.GetValue(null));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> value in launchValues) value.Key.SetValue(null, copy(value.Value));
	}

	static object copy(object value)
	{
		return value is IList && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) Host.Step(1f / 30f);
	}

	protected static void Run(float seconds) { Host.Run(seconds); }

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 1f / 30f) Host.Step(1f / 30f);
		Assert.True(done(), "timed out in " + Application.loadedLevelName);
	}

	// The persistent objects of the splash, then the scene itself, as the game reaches it.
	protected static void Open(string scene)
	{
		Host.LoadScene("Splash");
		Step();
		if (scene != "Splash") Host.LoadScene(scene);
		Step();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void Send(string objectName, string message) { Find(objectName).SendMessage(message); }

	// A touch on the object, held for a frame and released.
	protected static void Tap(GameObject target)
	{
		Host.Touch(Scenes.ScreenPoint(target), true);
		Step();
		Host.Touch(Scenes.ScreenPoint(target), false);
		Step();
	}
}
