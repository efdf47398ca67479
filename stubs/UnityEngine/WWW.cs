// Stands in for the Unity engine: WWW and WWWForm. The stand-in has no network: every request ends at once with an error.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	public class WWW : AsyncOperation
	{
		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			isDone = true;
		}

		public string url { get; private set; }
		public string error { get { return "No network in the stand-in"; } }
		public string text { get { return string.Empty; } }
	}
}
