// Stand-in for the game's server: listens where JLabs WebServices posts, prints each post with its fields, and answers OK.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

public static class Program {
	public static void Main(string[] args) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:5180/");
		listener.Start();
		Console.WriteLine("listening on " + listener.Prefixes.First());
		while (true) {
			HttpListenerContext context = listener.GetContext();
			NameValueCollection fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			Console.WriteLine("post: " + string.Join(" ", fields.AllKeys.Select(key => key + "=" + fields[key])));
			context.Response.OutputStream.Write("OK"u8);
			context.Response.Close();
		}
	}
}
