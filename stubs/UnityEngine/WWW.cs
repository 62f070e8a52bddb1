// Stand-in for Unity's engine (UnityEngine): WWW, a real HTTP GET through the standard proxy settings.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts the GET at once; it is done from the start of the next Engine.Frame(), which waits for it (10 s at
	/// most), so a run does not hang on real time. error is null on success, else the failure or the non-2xx status.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();
		readonly Task task;
		bool done;
		public string url, error, text = "";

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					using var r = await http.GetAsync(url);
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode)
					{
						error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
			pending.Add(this);
		}

		public bool isDone => done;
		public float progress => done ? 1 : 0;

		internal static void Settle()
		{
			foreach (var w in pending)
			{
				w.task.Wait();
				w.done = true;
			}
			pending.Clear();
		}
	}
}
