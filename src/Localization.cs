using System.Collections.Generic;

public static class Localization {
	static Dictionary<string, string> texts = new Dictionary<string, string> {
		{ "win", "You win!" },
		{ "lose", "You lose" },
		{ "pause", "Pause" }
	};

	// An unknown key is its own text.
	public static string getText(string key) {
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
