/*
 * Reports game events two ways: as Unity Analytics custom events built from one shared parameter
 * dictionary, and as posts to a web service through WebServices. Each analytics method clears the
 * dictionary, fills it and sends it. StartLevel and PostHighScore also post an action, while
 * OnSplashScreenEntered only posts one. The enableAnalytics flag gates both channels.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;
using JLabs.Web;
using JLabs.Enum;
public class AnalyticsManager{
	private Dictionary<string,object>_dic=new Dictionary<string, object>();
	private bool enableAnalytics=true;
	public AnalyticsManager(){
	}
	#region postActions
	public void OnSplashScreenEntered(){
		PostAction(EPostAction.OpenGame,string.Empty);
	}
	#endregion
	#region Analytics

	public void StartLevel(int level){
		_dic.Clear();
		_dic.Add("level",level);
		SendAnalyticData(AnalyticsEvents.StartLevel);
		PostAction(EPostAction.StartGame,level.ToString());
	}

	public void PostHighScore(BestScore bs){
		_dic.Clear();
		_dic.Add ("level",bs.Level);
		_dic.Add ("height",bs.Height);
		_dic.Add ("time",bs.Time.TotalMilliseconds);
		SendAnalyticData(AnalyticsEvents.HighScore);
		// With Level 2, Height 12.5 and 65432 ms, the posted data reads "2-12.50-65,432", and the
		// group separator follows the current culture.
		PostAction(EPostAction.HighScore,string.Format("{0}-{1:n2}-{2:n0}",bs.Level,bs.Height,bs.Time.TotalMilliseconds));
	}

	public void GameCompleted(){
		_dic.Clear();
		SendAnalyticData(AnalyticsEvents.GameCompleted);
	}

	private void SendAnalyticData(AnalyticsEvents ae){
		if(enableAnalytics){
			AnalyticsResult result=Analytics.CustomEvent(ae.ToString(), _dic);
			if(result == AnalyticsResult.TooManyRequests){
			}
			if(result == AnalyticsResult.InvalidData) {
			}
			UnityEngine.Debug.Log(result.ToString());
		}
	}
	#endregion
	#region PostActions
	public void PostAction(EPostAction action, string data){
		if(enableAnalytics){
			PostData postData=WebServices.CreatePostData(4,action,data);
			WebServices ws=new WebServices(false,false);
			ws.PostDataToServer(postData);
		}
	}
	#endregion
}
