/*
 * Menu scene controller that resets the time scale and can force the stored level to 1 or to a
 * test level. When both flags are set, the test level wins because it is written second. Its
 * buttons load scene 1 or scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour {
	
	public bool testaLevel=false;
	public int levelToTest;
	public bool startAtFirstLevel=false;
	// Use this for initialization
	void Start () {
		Time.timeScale=1;
		if(startAtFirstLevel){
			SetInitLevel();
		}

		if(testaLevel){
			PlayerPrefs.SetInt("Level",levelToTest);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void SetInitLevel(){
		PlayerPrefs.SetInt("Level",1);
	}
	

	#region menu
	public void OnStartGame(){
		SceneManager.LoadScene(1);
	}
	
	public void OnScores(){
		SceneManager.LoadScene(2);
	}
	#endregion
}
