// Stand-in for the Unity engine: WWW, a real HTTP POST that a coroutine can wait for.
using System;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;
		string failure;

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, url);
			message.Content = new ByteArrayContent(postData);
			foreach (DictionaryEntry header in headers)
			{
				if (!message.Headers.TryAddWithoutValidation(header.Key + "", header.Value + ""))
					message.Content.Headers.TryAddWithoutValidation(header.Key + "", header.Value + "");
			}
			request = send(message);
		}

		async Task<string> send(HttpRequestMessage message)
		{
			try
			{
				HttpResponseMessage response = await client.SendAsync(message);
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return body;
			}
			catch (Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? request.Result : ""; } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
