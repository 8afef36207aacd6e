// Stand-in for the game's web server that the WWW calls reach: `?ve=` version query, `?cl=` ping,
// `?kl=K&rd=R&nm=NAME` scores (kept when NAME is not empty), answered with the table of the best ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public class ScoreServer
{
	public const string LatestVersion = "1.25";
	readonly HttpListener listener = new HttpListener();
	readonly List<Tuple<string, int, int>> scores = new List<Tuple<string, int, int>>();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
		new ScoreServer().Start(port);
		Console.WriteLine("ScoreServer on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				byte[] body = System.Text.Encoding.UTF8.GetBytes(Answer(ctx.Request.Url.Query, ctx.Request.QueryString));
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		});
	}

	public void Stop() { listener.Close(); }

	string Answer(string query, System.Collections.Specialized.NameValueCollection q)
	{
		if (q["kl"] == null) return query.StartsWith("?cl=") ? "ok" : "latest version " + LatestVersion;
		lock (scores)
		{
			string name = q["nm"] ?? "";
			if (name != "") scores.Add(Tuple.Create(name, int.Parse(q["kl"]), int.Parse(q["rd"] ?? "0")));
			var best = scores.OrderByDescending(s => s.Item2).ThenByDescending(s => s.Item3).Take(10).ToList();
			string table = "Best scores\n";
			for (int i = 0; i < best.Count; i++) table += (i + 1) + ". " + best[i].Item1 + "  kills " + best[i].Item2 + "  round " + best[i].Item3 + "\n";
			return best.Count == 0 ? table + "(none yet)" : table.TrimEnd();
		}
	}
}
