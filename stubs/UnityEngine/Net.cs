// Unity engine stand-in: WWW and WWWForm over real HTTP (HttpClient's default handler honours the http_proxy setting).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	// A GET, or a url-encoded POST of a form; a coroutine that yields it goes on in the next frame, once it is done.
	public sealed class WWW : IDisposable
	{
		private static HttpClient s_Client = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

		private Task m_Task;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;

		public WWW(string url)
		{
			m_Task = Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public WWW(string url, WWWForm form)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = new FormUrlEncodedContent(form.m_Fields);
			m_Task = Send(request);
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e.GetBaseException().Message;
			}
		}

		internal void WaitDone()
		{
			m_Task.Wait();
		}

		public bool isDone
		{
			get { return m_Task.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? m_Error : null; }
		}

		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : ""; }
		}

		public Texture2D texture
		{
			get { return new Texture2D(); }
		}

		public void Dispose()
		{
		}
	}
}
