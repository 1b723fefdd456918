using UnityEngine;

/// <summary>
/// Script of the card memory's end screen: memory.displayEnd sends it the score and the two texts, each shown
/// in a GUIText of the screen.
/// </summary>
[System.Serializable]
public class screenEnd : MonoBehaviour {
	public GUIText scoreText;
	public GUIText text1;
	public GUIText text2;

	public virtual void displayScore(string t) {
		scoreText.text = t;
	}

	public virtual void changeText1(string t) {
		text1.text = t;
	}

	public virtual void changeText2(string t) {
		text2.text = t;
	}
}
