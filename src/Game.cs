/// <summary>
/// The run's state.
/// </summary>
public class Game {

	public enum GameState { Playing, GameOver }

	public static GameState gameState;
}
