/*
 * Holds one player's identity, avatar, flag and equipped item IDs, and builds them in one of three
 * ways: empty, from strings for a real player, or at random for a bot. The bot constructor builds
 * a name from the two word arrays plus a number, picks an avatar from the icon list and a flag
 * from FlagCodeEnum, and generates a random item set. The string constructor splits a comma list
 * into six item IDs. GetItemStaticOf then resolves those IDs through ItemStatic.dict to find the
 * item of a given type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterData
{
    public string id;
    public bool isBot;
    public bool isAIBot;
    public string name;
    public string avatarURL;
    /// <summary>
    /// Item IDs such as "aGun01"; GetItemStaticOf scans them in order, so if two items share a type
    /// the earlier one wins.
    /// </summary>
    public List<string> equippedItemList;
    public string flagCode;

    private string[] firstName = new string[]
	{
		"Vegetable",
		"Apartment",
		"Cassette",
		"Umbrella",
		"Board",
		"Bright",
		"Tomorrow",
		"Summer",
		"Plane",
        "Heart",
        "Wandering",
        "Optimistic",
        "Pretentious",
        "Impossible",
        "Cherry",
        "Whimpering",
        "Francesco",
        "Chrome",
        "Jolly",
        "Opposing",
        "NonStop",
        "ThreeToed",
        "Tense",
        "Whimsical",
        "Engrossing",
        "Poser",
        "Bronze",
        "Stinging",
        "Glamourous",
        "Unusual",
        "Open",
       "Scary",
       "Gruff",
       "StirCrazy",
       "Adjunct",
       "Monocled"
	};
    private string[] lastName = new string[]
	{
		"Vacation",
		"Smoke",
		"Stone",
		"Rose",
		"Glove",
		"Night",
		"Rainbow",
		"Chopstick",
		"Duck",
		"Bread",
        "Cornball",
        "Artist",
        "Mage",
        "Enigma",
        "Knight",
        "Beetle",
        "Cavaliere",
        "Legend",
        "Master",
        "Specter",
        "Npc",
        "Wrecker",
        "Centipede",
        "Sorcerer",
        "Jester",
        "Medusa",
        "Doge",
        "Cow",
        "Coin",
        "Nerd",
        "Fish",
        "Nimrod",
        "Toucan",
        "Zombie",
        "Scorpio"
	};
    private string[] iconURL = new string[]
	{
		"http://lh3.googleusercontent.com/dMI6qLoLXh9OD8heJly23vdqRJ25sToSfT04-j5LsxJUz2fSIDjiwlt-j07NVSB5uqs=s96-ns",
		"http://lh3.googleusercontent.com/4xKyR2m7cv2i3eMq-4B8tZpud0785b5jyHmQE7zLYE84ifQsAwWLyb6BWD_0OaA0Kow=s96-ns",
		"http://lh3.googleusercontent.com/5sKNBO62RREO3T5ZMc0JuP0EVj7eL24X_LMaQgMznTj6NEG2fvKm8eSE-i-bq2cHqyM=s96-ns",
		"http://lh3.googleusercontent.com/tQh13vhR8Ll6dFcjCzc_hsniMR9z9ez5e3RM2uEriqbn0WdXl65zbi28g5zXhVD5RsJU=s96-ns",
		"http://lh3.googleusercontent.com/natAaTJqH8o8n952ui0MAyA6SfZCN5izU4l9iLvC7pvaE6ysFmDepyq7RP7OyPm8Fnk=s96-ns",
		"http://lh3.googleusercontent.com/xFIMthae1b7I5wcxWI6_8JQvBivrZqm038xazvQ3y9KN_crHQ69FkaufBpwB88lN3JL6Tg=s96-ns",
        "http://lh3.googleusercontent.com/XGMGc4QzvOYO06MXEh2VhtLMWSN3tCgjHmJw3hAokHawdxMfjzghnUIbp0Feq4YPsy7m=s96-ns",
        "http://lh3.googleusercontent.com/63DeYxR8bq_gycRthNjXINo3viD3hvcTxVRTADk3itX7-tNsX1Zicw_nJ24y5ZiBr5A=s96-ns",
        "http://lh3.googleusercontent.com/nKDUvCrPnYqQrN2EfKrGNOjxpQD0SVWtdaLGSNhH9iqQu02X-PT16NRq-jXqXOxdgNfjCw=s96-ns",
        "http://lh3.googleusercontent.com/Xxy9_NiWFu_ww6Fy4fFrmc3CzJDUrgeOOZQpEVE2S2uOeMHhoWLOD5t0-SLocnm--Mvo=s96-ns",
        "http://lh3.googleusercontent.com/3NjXZV4b4ls0is6MQKk4Bokpofws1PhFCWQrlk_HJGR8SMg1T3JF1-Sro-BvE5Qz09QtpQ=s96-ns"
	};
	/// <summary>
	/// Default loadout used when a supplied list does not split into exactly six entries, with one
	/// ID per slot in the same order GetStringToBotArray builds.
	/// </summary>
	private string[] equipData = new string[]
	{
		"aGun01", //air gun
		"sGun01", //shotgun
		"scope01", //scope
        "glove01", //gloves
        "bullet01", //bullet
        "license01"
	};

    /// <summary>
    /// Keeps the list non-null and flagCode set; id, name and avatarURL stay null and both bot
    /// flags stay false.
    /// </summary>
    public CharacterData()
    {
		equippedItemList = new List<string>();
        flagCode = "undefined";
    }

    public CharacterData(string id, string name, string avatarURL, string flagCode, string list)
    {
        this.isBot = false;
        this.isAIBot = false;
        this.id = id;
        this.name = name;
        this.avatarURL = avatarURL;
        this.flagCode = flagCode;
        this.equippedItemList = new List<string>(GetStringToArray(list));
    }

    public CharacterData(bool isBot, bool isAIBot = false)
    {
        // 봇 초기화
        this.isBot = isBot;
        this.isAIBot = isAIBot;
        // Unity's integer Random.Range excludes its maximum, so IDs run from Guest_1111111 to
        // Guest_9999998 and the name suffix from 100 to 999998, e.g. "SummerDuck4821".
        id = "Guest_" + Random.Range(1111111, 9999999);
        name = (isAIBot) ? "AIBot" : firstName[Random.Range(0, firstName.Length)] + lastName[Random.Range(0, lastName.Length)] + Random.Range(100, 999999);
        avatarURL = (isAIBot) ? "sample-icon2" : iconURL[Random.Range(0, iconURL.Length)];
        // Casts a value from 1 to 91 to the enum, so 0 is never picked for a bot.
        flagCode = ((FlagCodeEnum)Random.Range(1, 92)).ToString();
        equippedItemList = new List<string>(GetStringToBotArray());

        // AI bots use the fixed "sample-icon2" avatar key, which is saved through
        // GameServiceManager only when IsProfileIcon reports it absent.
        if (isAIBot && !GameServiceManager.Instance.IsProfileIcon(avatarURL))
        {
            GameServiceManager.Instance.SaveProfileIcon(avatarURL);
        }
    }

    /// <summary>
    /// Splits on commas; any count other than six, e.g. "aGun01,sGun01" giving two parts, falls
    /// back to equipData.
    /// </summary>
    private string[] GetStringToArray(string list)
    {
        string[] arr = list.Split(',');

        if (arr.Length != 6)
        {
            return equipData;
        }
        return arr;
    }

	private string[] GetStringToBotArray()
	{
		// Each ID ends in a random digit from an exclusive range: guns, bullet and license get
		// 1-4, scope 1-7 and glove 1-5, e.g. "aGun03,sGun01,scope07,glove05,bullet02,license04".
		string equip = string.Format("aGun0{0},sGun0{1},scope0{2},glove0{3},bullet0{4},license0{5}", 
                                     Random.Range(1, 5), 
		                             Random.Range(1, 5), 
		                             Random.Range(1, 8), 
                                     Random.Range(1, 6), 
                                     Random.Range(1, 5),
                                     Random.Range(1, 5));
		return equip.Split(',');
	}

	/// <summary>
	/// Returns the first equipped item whose static entry has the given type, or null when the list
	/// is null or nothing matches.
	/// </summary>
	public ItemStatic GetItemStaticOf(DCItemType itemType)
	{
		if (equippedItemList == null) return null;

		for (int i = 0; i < equippedItemList.Count; i ++) 
		{
			if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
				return ItemStatic.dict[equippedItemList[i]];
		}
		
		return null;
	}
}
