/*
 * Handles the end-of-level buttons. Retry, next and home reload scenes, and next first advances
 * the stored level, stopping at MaxLevel. Retries are counted in PlayerPrefs, and each time the
 * count reaches restartsBetweenAds a video ad is shown before scene 1 reloads. The ad coroutine
 * polls every half second until ads are ready, with adTimeOut bounding the wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour {
	public Text txtGameFinished;
	public int restartsBetweenAds;
	public Text txtLoading;
	public float adTimeOut;
	private float adTimeElapsed=0;

	// Use this for initialization
	void Start () {
		txtLoading.gameObject.SetActive(false);
		txtGameFinished.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void OnRetry(){
		IncrementRestartCount();
		Debug.Log("Restarts: "+GetRestartCount());
		// With restartsBetweenAds = 3, the third retry resets the count to 0 and shows an ad,
		// while retries one and two reload directly.
		if(GetRestartCount()>=restartsBetweenAds){
			ResetRestartCount();
			StartCoroutine(StartAd());
		}
		else{
			SceneManager.LoadScene(1);
		}
	}
	
	public void OnNext(){
		IncrementLevel();
		SceneManager.LoadScene(1);
	}

	public void IncrementLevel(){
		int level= PlayerPrefs.GetInt("Level",1);
		int maxLevel=PlayerPrefs.GetInt("MaxLevel");
		if(level<maxLevel){
			level++;
			PlayerPrefs.SetInt("Level",level);	
		}
	}

	public void ShowGamFinishedText(){
		int level= PlayerPrefs.GetInt("Level",1);
		int maxLevel=PlayerPrefs.GetInt("MaxLevel");
		// Equal only on the last level; GameController writes MaxLevel as the number of level
		// prefabs.
		if(level==maxLevel){
			txtGameFinished.gameObject.SetActive(true);
		}
	}
	
	public void OnHome(){
		SceneManager.LoadScene(0);
	}
	
	IEnumerator StartAd(){
		txtLoading.gameObject.SetActive(true);
		while (!Advertisement.isInitialized||!Advertisement.IsReady()) {
			yield return new WaitForSeconds(0.5f);
			txtLoading.text+=".";

			adTimeElapsed+=0.5f;
			if(adTimeElapsed>=adTimeOut){
				SceneManager.LoadScene(1);
			}
		}
		ShowOptions options=new ShowOptions();
		options.resultCallback=HandleShowResult;
		Advertisement.Show("video",options);
	}
	
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Video completed.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
		// Every ad outcome, a failure included, reloads the game scene.
		SceneManager.LoadScene(1);
	}

	private int GetRestartCount(){
		return PlayerPrefs.GetInt("Restarts",0);
	}

	private void IncrementRestartCount(){
		int restarts= GetRestartCount();
		PlayerPrefs.SetInt("Restarts",++restarts);
	}

	private void ResetRestartCount(){
		PlayerPrefs.SetInt("Restarts",0);
	}
}
