// Stands in for the Unity engine: WWW and WWWForm. The stand-in has no network: every request ends at once with an error.
namespace UnityEngine
{
	public class WWWForm
	{
		public void AddField(string fieldName, string value) { }
	}

	public class WWW : AsyncOperation
	{
		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			isDone = true;
		}

		public string error { get { return "No network in the stand-in"; } }
	}
}
