/*
 * Holds one level's best height, time and level number, and formats them as metres plus minutes,
 * seconds and two millisecond digits.
 */
using UnityEngine;

[System.Serializable]
public class BestScore{
	public int Level{ get; set;}
	public float Height{ get; set;}
	public System.TimeSpan Time{ get; set;}
	public string Output{
		get{
			return string.Format("{0:n2}m (in {1}m {2}.{3}s)",Height,Time.Minutes.ToString("00"),Time.Seconds.ToString("00"),Time.Milliseconds.ToString("00").Substring(0,2));
		}
	}
}
