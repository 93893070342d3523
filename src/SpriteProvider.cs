using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton registry that indexes the prepared sprites by name at Awake and serves lookups by
/// name. A second instance destroys itself, and the object deactivates itself whenever it is
/// enabled.
/// </summary>
public class SpriteProvider : MonoBehaviour {

	public static SpriteProvider Instance;

	public Sprite[] preparedSprite;
	
	Dictionary<string, Sprite> spriteStock = new Dictionary<string, Sprite>();


	void Awake()
	{
		if(Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;

			PreparedSpriteToStock();
		}
	}

	void OnEnable()
	{
		gameObject.SetActive(false);
	}

	void PreparedSpriteToStock()
	{
		foreach (Sprite s in preparedSprite) {
			InsertSprite(s);
		}
	}

	void InsertSprite(Sprite spr)
	{
		if(spriteStock == null)
		{
			spriteStock = new Dictionary<string, Sprite>();
		}

		// Indexer assignment means a later sprite with the same name replaces the earlier one.
		spriteStock[spr.name] = spr;
	}

	public Sprite GetSprite(string spriteName)
	{
		if(spriteStock.ContainsKey(spriteName))
		{
			return spriteStock[spriteName];
		}
		return null;
	}

	public Sprite GetSpriteIgnorePath(string spriteName)
	{
		string adjustName = null;

		// Only the part after the last slash is used, e.g. UI/icons/coin looks up coin.
		int lastPathSepIndex = spriteName.LastIndexOf("/");
		if(lastPathSepIndex < 0)
		{
			adjustName = spriteName;
		}
		else
		{
			adjustName = spriteName.Substring(lastPathSepIndex+1);
		}

		if(spriteStock.ContainsKey(adjustName))
		{
			return spriteStock[adjustName];
		}
		return null;
	}

}
