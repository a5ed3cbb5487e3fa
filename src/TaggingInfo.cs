using UnityEngine;
using UnityEngine.UI;

public class TaggingInfo : MonoBehaviour {
	// The day's button image and its day index, 0 to 6.
	public Image image;
	public int zbIndex;
}
