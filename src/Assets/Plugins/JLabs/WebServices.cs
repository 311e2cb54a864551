/*
 * Sends a PostData to a web server as a form-encoded HTTP POST. It can block until the reply has
 * been read, and it can log the reply's body. The URL comes from the WEB_SERVICES_URL environment
 * variable or a local default, and one static HttpClient serves every instance. Errors while
 * sending or reading are caught and logged rather than thrown.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using JLabs.Enum;
using UnityEngine;

namespace JLabs.Web {
	public class WebServices {
		private static readonly HttpClient _client=new HttpClient();
		private bool _waitForReply;
		private bool _logReply;

		public WebServices(bool waitForReply,bool logReply){
			_waitForReply=waitForReply;
			_logReply=logReply;
		}

		public static PostData CreatePostData(int gameId,EPostAction action,string data){
			PostData postData=new PostData();
			postData.GameId=gameId;
			postData.Action=action;
			postData.Data=data;
			return postData;
		}

		/// <summary>
		/// Without waitForReply the call returns at once and the post finishes in the background;
		/// with it, Wait blocks until the reply has been read and logged.
		/// </summary>
		public void PostDataToServer(PostData postData){
			Task post=Post(postData);
			if(_waitForReply){
				post.Wait();
			}
		}

		private async Task Post(PostData postData){
			string url=System.Environment.GetEnvironmentVariable("WEB_SERVICES_URL") ?? "http://localhost:5180/";
			Dictionary<string,string> fields=new Dictionary<string, string>();
			fields.Add("gameId",postData.GameId.ToString());
			fields.Add("action",postData.Action.ToString());
			fields.Add("data",postData.Data);
			try{
				// ConfigureAwait(false) lets the rest of Post run off the caller's context, so a
				// caller blocked in Wait does not have to free that context first.
				HttpResponseMessage reply=await _client.PostAsync(url,new FormUrlEncodedContent(fields)).ConfigureAwait(false);
				string text=await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
				if(_logReply){
					Debug.Log(text);
				}
			}
			catch(System.Exception e){
				Debug.Log("Post failed: "+e.Message);
			}
		}
	}
}
