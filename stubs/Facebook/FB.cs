// Stand-in for the Facebook SDK (not the SDK itself): no Facebook server is reached. Init answers at
// once, Login signs the player in unless the host has the player cancel, and API keeps each request
// and answers what it stored. With no network connection, Login and API answer an error. See README.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST }

	public class FBResult
	{
		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
	}

	public static class FB
	{
		/// <summary>The player's answer to the login dialog, set by the host: cancel it.</summary>
		public static bool playerCancelsLogin;
		/// <summary>Each API request: query, method and form.</summary>
		public static List<(string query, HttpMethod method, WWWForm form)> requests = new List<(string, HttpMethod, WWWForm)>();

		public static bool IsLoggedIn { get; private set; }

		/// <summary>Signed out, no requests kept, the player accepts the login dialog.</summary>
		public static void Reset()
		{
			IsLoggedIn = playerCancelsLogin = false;
			requests.Clear();
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse = null)
		{
			Engine.asked.Add("Facebook Init");
			onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			Engine.asked.Add("Facebook Login " + scope);
			IsLoggedIn = Online() && !playerCancelsLogin;
			callback(new FBResult(IsLoggedIn ? "logged in" : "", Online() ? null : "No network connection"));
		}

		public static void PublishInstall(FacebookDelegate callback)
		{
			Engine.asked.Add("Facebook PublishInstall");
			callback(new FBResult("install published", null));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
		{
			string stored = method + " " + query;
			if (formData != null)
				stored += string.Concat(formData.fields.Select(f => " " + f.Key + "=" + f.Value))
					+ string.Concat(formData.binaryData.Select(d => " " + d.field + "=" + d.fileName + " (" + d.contents.Length + " bytes)"));
			Engine.asked.Add("Facebook " + stored);
			string error = !Online() ? "No network connection" : !IsLoggedIn ? "Not logged in" : null;
			if (error == null) requests.Add((query, method, formData));
			callback(new FBResult(error == null ? "stored " + stored : "", error));
		}

		static bool Online()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
