using UnityEngine;
using UnityEngine.UI;

public class HudCanvasController : MonoBehaviour {

	public GameObject panel;
	public Button btnRetry;
	public Button btnNext;
	

	// Use this for initialization
	void Start () {
		panel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Loss panel: the buttons keep their scene state.
	/// </summary>
	public void OnShowPanel(){
		panel.SetActive(true);
	}
	
	/// <summary>
	/// Win panel: Retry is hidden and Next is shown.
	/// </summary>
	public void OnShowWonPanel(){
		panel.SetActive(true);
		btnRetry.gameObject.SetActive(false);
		btnNext.gameObject.SetActive(true);
	}
}
