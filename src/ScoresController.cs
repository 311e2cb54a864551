using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoresController : MonoBehaviour {

	private GameState _gameState;
	public Text txtScores;

	// Use this for initialization
	void Start () {
		
		_gameState = new GameState ();
		_gameState.Load ();

		for (int i = 0; i < _gameState.BestScores.Length; i++) 
		{
			// Null entries are skipped, so levels without a recorded best score produce no line.
			if (_gameState.BestScores [i] != null) 
			{
				// Appends to any text the label already holds.
				txtScores.text += string.Format ("Level {0}: {1}\n", _gameState.BestScores [i].Level, _gameState.BestScores [i].Output);
			}
		}

	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnHome()
	{
		SceneManager.LoadScene (0); // loads main menu
	}
}
