// Stand-in for UnityEngine.WWW: a real HTTP GET of the url.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;

		public WWW(string url) {
			request = Get(url);
		}

		static async Task<string> Get(string url) {
			try {
				using (var response = await client.GetAsync(url)) {
					response.EnsureSuccessStatusCode();
					return null;
				}
			} catch (Exception e) {
				return e.Message;
			}
		}

		internal bool isDone {
			get { return request.IsCompleted; }
		}

		/// <summary>
		/// Null on success, else the failure's message.
		/// </summary>
		public string error {
			get { return request.IsCompleted ? request.Result : null; }
		}

		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}
}
