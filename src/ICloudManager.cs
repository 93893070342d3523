/*
 * Calls native functions linked into the iOS build through DllImport "__Internal", and each
 * wrapper skips the native call when running in the editor. GetInstance lazily creates a
 * GameObject that carries the component. LoadCloud stores a handler that SetLog calls when the
 * native side reports back.
 */
using System.Runtime.InteropServices;
using UnityEngine;


/**
 * 
 * Public Method
 * 
 * SaveCloud("Save Data!")
 * LoadCloud(DemoSelect)
 * 
 * SetString(key, "value)
 * GetString(key)
 * */
public class ICloudManager : MonoBehaviour {


	[DllImport ("__Internal")]
	private static extern void iCloudInit();

	[DllImport ("__Internal")]
	private static extern void iCloudSaveData (string strMessage);

	[DllImport ("__Internal")]
	private static extern void iCloudLadData ();

	[DllImport ("__Internal")]
	private static extern void setString (string key, string msg);

	[DllImport ("__Internal")]
	private static extern void getString (string key);


	private static ICloudManager _instance;

	/// <summary>
	/// Creates the object on first use; an instance already placed in a scene is not picked up,
	/// because Awake does not assign _instance.
	/// </summary>
	public static ICloudManager GetInstance()
	{
		if (_instance == null) 
		{
			_instance = new GameObject("ICloudManager").AddComponent<ICloudManager>();
		}

		return _instance;
	}

	void Awake()
	{
	}

	System.Action<string, bool> selectAction = null;

	public void InitCloud()
	{
		Debug.Log ("InitCloud");
		if (!Application.isEditor) 
		{
			iCloudInit ();
		}
	}

	public void SaveCloud (string strMessage)
	{
		Debug.Log ("UnityLog1");
		if (!Application.isEditor) 
		{
			iCloudSaveData (strMessage);
		}
	}

	public void LoadCloud (System.Action<string, bool> handler = null)
	{
		Debug.Log ("UnityLog1");
		// Stored before the native call so the reply can reach it; it stays set for later SetLog
		// calls.
		this.selectAction = handler;
		if (!Application.isEditor) 
		{
			iCloudLadData ();
		}

	}




	public void SetString (string key, string msg)
	{
		if (!Application.isEditor) 
		{
			setString (key, msg);
		}

	}

	public void GetString (string key)
	{
		if (!Application.isEditor) 
		{
			getString (key);
		}

	}

	// CloudManager Callback
	public void SetLog(string _strLog)
	{
		Debug.Log ("Set UnityLog : " + _strLog);

		bool isSuccess = false;
		// A null or empty message counts as failure and any other text as success; the handler
		// receives both.
		if(string.IsNullOrEmpty(_strLog))
		{
			//login faild
		}
		else
		{
			isSuccess = true;
		}

		if (this.selectAction != null)
		{ this.selectAction(_strLog, isSuccess); }
	}

	public void GetStringIOS(string _msg)
	{
		Debug.Log ("Set UnityLog : " + _msg);
	}


}
