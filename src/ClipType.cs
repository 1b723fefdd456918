/// <summary>
/// Indices into mapScript.tabSound for mapScript.playSound(int).
/// </summary>
public static class ClipType {

	// Purchase sound. mapScript plays 0-9, 11 and 13 itself; 10 is the first index it leaves free.
	public const int buy = 10;
}
