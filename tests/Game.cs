using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scene "test" as the example does, with no saved high score, and plays it with typed words.
/// </summary>
public static class Game
{
	public static void Load ()
	{
		System.IO.File.Delete(PlayerPrefs.path);
		Engine.quit = false;
		TestScene.Load();
	}

	public static void Run (string aWords, int aFrames = 1)
	{
		Engine.Run(aWords.Split(' ', System.StringSplitOptions.RemoveEmptyEntries), aFrames);
	}

	public static bool Shows (string aText)
	{
		return Engine.View().Contains(aText);
	}

	/// <summary>
	/// The newest object of that name in the scene, or null.
	/// </summary>
	public static GameObject Find (string aName)
	{
		return Engine.objects.FindLast(g => g.name == aName);
	}

	public static T Find<T> (string aName) where T : Component
	{
		return Find(aName).GetComponent<T>();
	}
}
