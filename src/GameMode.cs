/// <summary>
/// Has a single value, CareerMode, so a default GameMode is CareerMode.
/// </summary>
public enum GameMode {
	CareerMode
}
