// A plain stand-in for the Unity engine's WWW: a real HTTP GET. UNITY_WWW_ORIGIN (as http://127.0.0.1:8000),
// when set, takes the place of the URL's scheme, host and port, so that a run here reaches a server on this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly Task<string> request;

		public WWW(string url)
		{
			string origin = Environment.GetEnvironmentVariable("UNITY_WWW_ORIGIN");
			if (!string.IsNullOrEmpty(origin))
			{
				url = origin.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			request = Get(url);
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		/// <summary>
		/// The body, once done; "" before then and on failure.
		/// </summary>
		public string text
		{
			get { return request.IsCompleted ? request.Result : ""; }
		}

		private static async Task<string> Get(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : "";
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
