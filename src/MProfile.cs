using System.Collections.Generic;

public class MProfile {
	// How many tiles of the level grid are playable.
	public int levels = 1;
	// The coins collected.
	public int score;
	Dictionary<int, int> stars = new Dictionary<int, int>();

	public int getStars(int level) {
		int count;
		stars.TryGetValue(level, out count);
		return count;
	}

	public void setStars(int level, int count) {
		stars[level] = count;
	}
}
