using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine whose scene holds "_score", as the game's levels do.
/// </summary>
public abstract class SceneTest
{
	protected Score score;

	protected SceneTest()
	{
		Engine.Reset();
		typeof(AdmobAdListener).GetField("_instanceFound", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Application.levels = new[] { "start", "menu", "intro", "town" };
		score = Make<Score>("_score");
	}

	protected static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}
}
