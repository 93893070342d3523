/*
 * Serializable references to sprites stored by asset path under a Resources folder. Each converts
 * that path into a Resources.Load path and loads the Sprite; the named variants add a sprite name
 * and an integer.
 */
using UnityEngine;

[System.Serializable]
public class SSprite
{
	public string spriteAssetPath;

	public SSprite(string assetPath)
	{
		spriteAssetPath = assetPath;
	}

	//에셋경로를 로딩에서 사용하는 경로 (확장자 제외) 로 바꿔서 반환
	public string Path
	{
		get
		{
			if(string.IsNullOrEmpty(spriteAssetPath))
			{
				return null;
			}
			// E.g. Assets/Resources/UI/icon.png becomes UI/icon; only the .png extension is
			// removed, and a path outside that folder is left as it is.
			return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
		}
	}

	public Sprite GetSprite()
	{
		// If no Sprite exists at Path, Resources.Load returns null and so does this method.
		return (Sprite)Resources.Load(Path, typeof(Sprite));
	}
}

[System.Serializable]
public class SSpritedName
{
	public string spriteAssetPath;
	public string spriteName;
	
	//에셋경로를 로딩에서 사용하는 경로 (확장자 제외) 로 바꿔서 반환
	public string Path
	{
		get
		{
			if(string.IsNullOrEmpty(spriteAssetPath))
			{
				return null;
			}
			return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
		}
	}
	
	public Sprite GetSprite()
	{
		return (Sprite)Resources.Load(Path, typeof(Sprite));
	}
}

[System.Serializable]
public class SSpritedNameVal
{
	public string spriteAssetPath;
	public string spriteName;
	public int val;
	
	//에셋경로를 로딩에서 사용하는 경로 (확장자 제외) 로 바꿔서 반환
	public string Path
	{
		get
		{
			if(string.IsNullOrEmpty(spriteAssetPath))
			{
				return null;
			}
			return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
		}
	}
	
	public Sprite GetSprite()
	{
		return (Sprite)Resources.Load(Path, typeof(Sprite));
	}

	/// <summary>
	/// Copies the path and the name into a new SSpritedName, dropping val.
	/// </summary>
	public SSpritedName GetSSpritedName()
	{
		SSpritedName ssprN = new SSpritedName();
		ssprN.spriteAssetPath = spriteAssetPath;
		ssprN.spriteName = spriteName;
		return ssprN;
	}
}
