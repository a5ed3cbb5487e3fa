/*
 * Fills the attached GUIText with control help text at start.
 */
using UnityEngine;

public class guiTextSet : MonoBehaviour
{
    private void Start()
    {
        base.GetComponent<GUIText>().text = "\nArrow Keys: Move\nLeft Shift: Sneak\nZ: Use Switch\nX: Attract Attention";
    }
}
