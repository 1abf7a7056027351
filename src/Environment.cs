/**
<summary>
Describes the environment the game is played in.
</summary>
*/
public static class Environment
{
	/// <summary>
	/// The ways the player can control the game.
	/// </summary>
	public enum InputMethods
	{
		TouchGestures,
		TouchControls,
		Touch
	}
}
