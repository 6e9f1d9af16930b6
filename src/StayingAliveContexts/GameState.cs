/*
 * Enumerates five game states, from MainMenu and Settings through Game and Paused to GameOver.
 */
namespace StayingAliveContexts {
	public enum GameState {
		MainMenu,
		Settings,
		Game,
		Paused,
		GameOver
	}
}
