/*
 * Base for manager behaviours: it keeps a table of server endpoint URLs and opens WWW requests
 * against them. It also checks request errors and offers overridable start and update hooks.
 * Subclasses register endpoints with AddUrl before they call CreateConnection with the same id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RENVEVIAManager : RENVEVIAMonoBehaviour {

	#region Fields
	[SerializeField] private bool requiresUpdate;
	[SerializeField] protected InitializeTypes initializeType;

	protected Dictionary<string, string> urls;
	#endregion

	#region Properties
	public bool RequiresUpdate { get { return requiresUpdate; } }
	public InitializeTypes InitializeType { get { return initializeType; } }
	#endregion

	#region Methods
	protected void AddUrl(string id, string fileName, string extension = ".php") {
		if(urls.IsNullOrEmpty()) urls = new Dictionary<string, string>();
		// Each URL is PHPUrl, then the file name, then the extension, ".php" by default.
		// Registering the same id twice makes Dictionary.Add throw.
		urls.Add(id, string.Format("{0}{1}{2}", BuildProfile.Instance.GameSettings.PHPUrl, fileName, extension));
	}

	protected WWW CreateConnection(string id, Dictionary<string, object> formParameters = null) {
		// With form parameters the request posts a form built from them; without, it is a plain
		// GET. An id that was never registered makes the indexer throw KeyNotFoundException.
		if(formParameters.Exists()) return new WWW(urls[id], new WWWForm().Create(formParameters));
		return new WWW(urls[id]);
	}

	protected virtual bool HasError(WWW www, string errorType = null) {
		bool hasError = !string.IsNullOrEmpty(www.error);
		// The error is always reported in the return value, but it is logged only when an error
		// type label is given.
		if(hasError && !string.IsNullOrEmpty(errorType)) "{0}: {1}".LogError(errorType, www.error);
		return hasError;
	}

	public virtual void StartGame() {
		/* NOTE: Required for overriding; */
	}
	public virtual void UpdateManager() {
		/* NOTE: Required for overriding; */
	}

	public override void Clear() {
		RENVEVIAManagerInstance<GameManager>.Instance.UnloadUnusedAssets();
	}
	#endregion

	#region Nested Classes and Enums
	public enum InitializeTypes {
		OnStart, // NOTE: On RENVEVIAScene's Start, initializes game;
		OnInitialize, // NOTE: Called manually at request of user; e.g.: Debug purposes;
		OnRequest // NOTE: Initialized on request; e.g.: GameManager;
	}
	#endregion
}
