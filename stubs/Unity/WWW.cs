// Stand-in for Unity's WWW and WWWForm: a real HTTP request, made in the background; a coroutine that
// yields it resumes once it is done. The game's server host (game-server.example) is pointed at this
// machine by the setting INFINITE_TRAIN_SERVER (host:port, default localhost:8380).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
		internal byte[] encode()
		{
			StringBuilder body = new StringBuilder();
			foreach (KeyValuePair<string, string> field in fields) {
				if (body.Length > 0) body.Append('&');
				body.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value ?? ""));
			}
			return Encoding.UTF8.GetBytes(body.ToString());
		}
	}

	public class WWW : IDisposable
	{
		public const string GAME_SERVER = "game-server.example";
		private volatile bool _isDone;
		private readonly Thread _thread;
		private string _text = "";
		private string _error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			byte[] body = form == null ? null : form.encode();
			_thread = new Thread(() => request(resolve(url), body));
			_thread.IsBackground = true;
			_thread.Start();
		}

		public string url { get; private set; }
		public bool isDone { get { return _isDone; } }
		public string text { get { return _text; } }
		public string error { get { return _error; } }
		public void Dispose() { }

		// Waits for the answer (the engine does when frames are counted, not timed).
		internal void waitDone() { _thread.Join(15000); }

		internal static string resolve(string url)
		{
			string server = Environment.GetEnvironmentVariable("INFINITE_TRAIN_SERVER");
			if (string.IsNullOrEmpty(server)) server = "localhost:8380";
			return url.Replace("//" + GAME_SERVER + "/", "//" + server + "/");
		}

		private void request(string url, byte[] body)
		{
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Timeout = 10000;
				if (body != null) {
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					request.ContentLength = body.Length;
					using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (var reader = new System.IO.StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
					_text = reader.ReadToEnd();
				}
			} catch (Exception e) {
				_error = e.Message;
			}
			_isDone = true;
		}
	}
}
