/*
 * Container for the best-score array that GameState saves and loads.
 */
using UnityEngine;

[System.Serializable]
public class GameSettings {
	public BestScore[] BestScores{get;set;}
}
