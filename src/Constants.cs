/// <summary>
/// Game state shared by the scripts. Static, so it outlives a scene reload.
/// </summary>
public class Constants {
	public static bool isGamePaused;
	public static bool isGameOver;
}
