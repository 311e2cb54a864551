/*
 * Kinds of event a post reports; WebServices sends the member's name as text.
 */
namespace JLabs.Enum {
	public enum EPostAction {
		OpenGame,
		StartGame,
		HighScore
	}
}
