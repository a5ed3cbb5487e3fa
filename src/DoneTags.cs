/*
 * Tag name constants for lookups such as FindGameObjectWithTag; each string must match a tag
 * defined in the project.
 */
using UnityEngine;

public class DoneTags : MonoBehaviour
{
    public const string player = "Player";

    public const string alarm = "AlarmLight";

    public const string siren = "Siren";

    public const string gameController = "GameController";

    public const string mainLight = "MainLight";

    public const string fader = "Fader";

    public const string enemy = "Enemy";
}
