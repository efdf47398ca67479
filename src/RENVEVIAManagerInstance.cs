/*
 * Lazy singleton base for managers: each access looks up the scene object of type T and, during
 * play, has GameManager create it when none is found. Initialize then puts managers other than
 * GameManager under GameManager's transform and names them after T.
 */
using UnityEngine;

public class RENVEVIAManagerInstance<T>: RENVEVIAManager where T: RENVEVIAManagerInstance<T>{
	static T instance;
	/// <summary>
	/// Generic statics are per closed type, so each T keeps its own name.
	/// </summary>
	protected static string className = string.Empty;
	public static T Instance{ 
		get{
			SetInstance();
			return instance;
		}
	}
	public static bool HasInstance { get { return instance.Exists();	} }
	public override void Initialize(){
		SetInstance();
		base.Initialize();
		if(this is GameManager) return;
		transform.parent = GameManager.Instance.transform;
		name = className;
	}
	public override string Label { 
		get {
			SetInstance();
			return className;
		}
	}
	static void SetInstance(){
		if(instance.IsNullOrEmpty()){
			instance = FindObjectOfType<T>();
			// Outside play mode a missing instance is left unset rather than created.
			if(Application.isPlaying && instance.IsNullOrEmpty()){
				GameManager.Instance.CreateManager<T>();
				instance = FindObjectOfType<T>();
			}
			className = typeof(T).ToString();
		}
	}
	public static void Destroy(){
		instance = null;
		RENVEVIAManagerInstance<GameManager>.instance.DestroyManager<T>();
	}
}
