using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene "test", then runs each typed line's words for its number of frames
/// and prints the view.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		TestScene.Load();
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine()) != null) {
			List<string> words = new List<string>(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
			int frames = 1;
			if (words.Count > 0 && int.TryParse(words[words.Count - 1], out frames)) {
				words.RemoveAt(words.Count - 1);
			} else {
				frames = 1;
			}
			Engine.Run(words.ToArray(), frames);
			System.Console.WriteLine(Engine.View());
		}
	}
}
