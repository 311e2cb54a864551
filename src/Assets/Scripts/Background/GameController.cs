/*
 * Runs one level. On start it reads the level number from PlayerPrefs, loads saved best scores and
 * instantiates the matching level prefab. Each frame it starts the timer on the first touch and
 * tracks the player's greatest height. When that height reaches targetDistance it stops the timer,
 * saves a better score, freezes time and shows the won panel. Obstacle and health colliders call
 * its health and sound methods, and ObstacleCollider calls OnStopTimer when the player dies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public GameObject player;
	public float targetDistance=100;
	public int maxHealth=3;
	public GameObject[] levels;
	public GameObject tutorialObject;

	private GameState _gameState;
	private int _health=3;
	private bool levelComplete;
	public Text txtDistance;
	public Text txtLevelComplete;
	public Text txtLevel;

	public bool resetToLevel1;
	public Text txtTime;

	public Text txtBestResult;
	private float highestDistance=0f;
	private bool timerStarted;
	private bool gameStarted=false;
	private System.DateTime _startTime;
	private System.TimeSpan _elapsedTime;
	private System.TimeSpan _recordedTime;

	private AnalyticsManager _analytics;
	private int _levelIndex;

	private GameObject _hudCanvas;
	private HudCanvasController _canvasController;
	public GameObject _hudPanel;
	private HUDScript _hudScript;

	void Start () {
		if(resetToLevel1){
			PlayerPrefs.SetInt("Level" ,1);
		}
		// Expects at least four AudioSources on this object in the order drone, explosion, hit,
		// health; with fewer, the indexing here throws.
		_audio=GetComponents<AudioSource> ();
		_audioDrone=_audio[0];
		_audioExplosion=_audio[1];
		_audioHit=_audio[2];
		_audioHealth=_audio[3];
		_gameState=new GameState();
		_gameState.Load();
		Time.timeScale=1;
		_analytics=new AnalyticsManager();
		_elapsedTime = new System.TimeSpan(0);
		PlayerPrefs.SetInt("MaxLevel",levels.Length);
		Application.targetFrameRate=60;
		txtLevelComplete.gameObject.SetActive(false);
		_hudCanvas = GameObject.Find("HUDCanvas");
		_hudScript=_hudPanel.GetComponent<HUDScript>();
		_canvasController = _hudCanvas.GetComponent<HudCanvasController>();
		_input =new InputController();
		// The level is stored 1-based and used 0-based, so a stored 3 picks levels[2] and
		// BestScores[2].
		_levelIndex= PlayerPrefs.GetInt("Level",1)-1;
		txtLevel.text="Level "+(_levelIndex+1);
		_analytics.StartLevel(_levelIndex+1);
		Instantiate(levels[_levelIndex]);
	}
	
	void Update () {
		_input.Update();
	
		ProcessInput();
		ProcessTimer();
		if(player!=null){
			if(player.transform.position.y>highestDistance){
				highestDistance=player.transform.position.y;
			}
		}
		
		// Reaching the target clamps the height to it and sets levelComplete before calling
		// OnStopTimer, so that save can accept a faster time at the same height.
		if(highestDistance>=targetDistance){
			highestDistance=targetDistance;
			levelComplete=true;
			OnStopTimer ();
		}
		
		
		txtDistance.text=string.Format("{0:n2}m",highestDistance);
		
		if(levelComplete){
			levelComplete=false;
			_audioDrone.Stop ();
			SaveTimeandHeight();
			Time.timeScale=0;
			txtLevelComplete.gameObject.SetActive(true);
			txtLevelComplete.text=string.Format("Level {0} Complete!",PlayerPrefs.GetInt("Level",1));
			_canvasController.OnShowWonPanel();
			_hudScript.ShowGamFinishedText();
		}
	}
		

	public void PlayExplosion(){
		_audioExplosion.Play();
		_audioDrone.Stop();
	}

	public void PlayHit(){
		_audioHit.Play();
	}
	

	private void ProcessTimer(){
		if(timerStarted){
			_elapsedTime = System.DateTime.Now-_startTime;
			_recordedTime=_elapsedTime;
		}
		// Shows mm:ss.cc; milliseconds are padded to at least two digits and cut to the first two,
		// so 7 ms gives "07" and 456 ms gives "45".
		txtTime.text=string.Format("{0}:{1}.{2}",_recordedTime.Minutes.ToString("00"),_recordedTime.Seconds.ToString("00"),_recordedTime.Milliseconds.ToString("00").Substring(0,2));

	}

	private void StartTimer(){
		_startTime=System.DateTime.Now;
	}
	
	public int GetHealth(){
		return _health;
	}
	
	//called by obstacle collider
	public void DecrementHealth(){
		_health--;
	}
	
	//called by health collider
	public void ResetHealth(){
		_audioHealth.Play();
		_health=maxHealth;
	}

	public void OnStopTimer(){
		SaveTimeandHeight();
		timerStarted=false;
		_elapsedTime = System.DateTime.Now-_startTime;
		BestScore bs=_gameState.BestScores[_levelIndex];
		txtBestResult.text=string.Format("{0:n2}m \n(in {1}m {2}.{3}s)",bs.Height,bs.Time.Minutes.ToString("00"),bs.Time.Seconds.ToString("00"),bs.Time.Milliseconds.ToString("00").Substring(0,2));
	}

	public System.TimeSpan GetBestTime(){
		BestScore bs=_gameState.BestScores[_levelIndex];
		return bs==null ? new System.TimeSpan() : bs.Time;
	}


	
	private void SaveTimeandHeight(){
		BestScore bs=_gameState.BestScores[_levelIndex];
		if(bs==null){
			bs=new BestScore();
		}
		// A record needs a greater height or, when the level is complete, a shorter time. Stored
		// 80 m and a new 95 m saves; stored 100 m in 50 s and completing in 45 s also saves.
		if(highestDistance>bs.Height || (levelComplete==true && _recordedTime<bs.Time)){
			bs.Height=highestDistance;
			bs.Time=_recordedTime;
			bs.Level=PlayerPrefs.GetInt("Level",1);
			_gameState.BestScores[_levelIndex]=bs;			
			_gameState.Save();
			_analytics.PostHighScore(bs);
		}

	}
	
	private void ProcessInput(){
		// The first touch removes the tutorial and starts the clock; later touches change nothing
		// here.
		if(!gameStarted){
			if(_input.TouchBegan){
				if(tutorialObject!=null){
					Destroy(tutorialObject);
				}
				StartTimer();
				gameStarted=true;
				timerStarted=true;
			}
		}
		
	}
	
	

	
	private InputController _input;
	private AudioSource[] _audio;
	private AudioSource _audioExplosion;
	private AudioSource _audioDrone;
	private AudioSource _audioHit;
	private AudioSource _audioHealth;


}
