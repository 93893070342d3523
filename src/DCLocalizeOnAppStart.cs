using UnityEngine;
using UnityEngine.UI;

public class DCLocalizeOnAppStart : MonoBehaviour
{
	/// <summary>
	/// Localization key.
	/// </summary>

	public string key;

	bool mStarted = false;

	/// <summary>
	/// Manually change the value of whatever the Localization component is attached to.
	/// </summary>

	public string value { set { if (!string.IsNullOrEmpty(value)) {UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>(); TextMesh mesh = GetComponent<TextMesh>();if (lbl != null) lbl.text = value; if (mesh != null) mesh.text = value; } } }

	void OnEnable ()
	{
		// Sets the language from the start-up setting on every enable, before relocalizing.
		string lanCode = SettingData.GetLanCodeAtAppStart();
		Localization.language = lanCode;
		// Skips the first enable because Start localizes once the object is set up.
		if (mStarted) OnLocalize();
	}

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	/// <summary>
	/// Force-localize the widget.
	/// </summary>

	void OnLocalize ()
	{
		// With no key set, the current text becomes the key; a TextMesh wins over a Text when both
		// exist.
		if (string.IsNullOrEmpty(key))
		{
			UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
			if (lbl != null) key = lbl.text;
			TextMesh mesh = GetComponent<TextMesh>();
			if(mesh != null) key = mesh.text;
		}

		// The value setter ignores empty results, so a missing translation leaves the text as it
		// is.
		if (!string.IsNullOrEmpty(key)) this.value = Localization.Get(key);
	}
}
