// Stand-in for Unity 3's WWW: a real HTTP GET started at construction; coroutines yielding it resume when it is done.
// Frames run faster than real time, so isDone waits for the reply (or the failure): the coroutine resumes on its next frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<string> task;
		public string url;
		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(() => http.GetStringAsync(url));
		}
		public bool isDone { get { try { task.Wait(); } catch (AggregateException) { } return true; } }
		public string data { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : ""; } }
		public string text { get { return data; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
