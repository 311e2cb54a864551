/*
 * Holds one post's game id, event kind and text; WebServices turns each property into a form
 * field.
 */
using JLabs.Enum;

namespace JLabs.Web {
	public class PostData {
		public int GameId{get;set;}
		public EPostAction Action{get;set;}
		public string Data{get;set;}
	}
}
