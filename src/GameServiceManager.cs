/*
 * Wraps Google Play Games as the active social platform for sign-in, leaderboards, achievements,
 * profile lookup and cloud saves, and keeps caches so repeated lookups skip the network. Most
 * public actions first check authentication or sign in through SignIn, then call the platform and
 * pass the outcome to an optional callback. Profile icons are downloaded by a coroutine, with a
 * loading flag per URL that stops duplicate downloads. Cloud save and load share one isSaving
 * flag, set before the picker opens and read by the callbacks that follow, so a second flow
 * started before the first finishes changes which branch the first one's callbacks take. Each
 * failure branch and each final callback of the cloud flow hides the "loading" object and shows a
 * toast.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GameServiceManager : MonoBehaviour
{
    /// <summary>
    /// Singleton assigned in Awake; later copies destroy themselves.
    /// </summary>
    public static GameServiceManager Instance;

    /// <summary>
    /// Its id is compared with score user ids by the leaderboard methods to find the local player;
    /// InitBuild copies the nation flag code into it.
    /// </summary>
    public CharacterData playerInfo;
    /// <summary>
    /// Profiles keyed by user id, filled by LoadUserProfile; an id already present keeps its first
    /// profile.
    /// </summary>
    Dictionary<string, IUserProfile> profileCache;
    /// <summary>
    /// Icon sprites keyed by their URL, filled by the download coroutine or by SaveProfileIcon.
    /// </summary>
    Dictionary<string, Sprite> profileIconCache;
    /// <summary>
    /// True while a download for that URL runs; the coroutine clears it whether or not a sprite
    /// results.
    /// </summary>
    Dictionary<string, bool> profileIconIsLoading;
    /// <summary>
    /// Score pages keyed by leaderboard id; created lazily by the cached-leaderboard readers and
    /// filled by OnLoadRankingcomplete.
    /// </summary>
    Dictionary<string, GooglePlayGames.BasicApi.LeaderboardScoreData> leaderboardCache;
    /// <summary>
    /// Local player's rank from the last LoadRankFromLeaderboard page, or 0 when the player was not
    /// in it.
    /// </summary>
    int currentRank = 0;


    /// <summary>
    /// Keeps only the first instance, and also destroys itself when StartFlag.isStart is false, so
    /// no Play Games setup runs in that case.
    /// </summary>
    void Awake()
    {
        if(Instance != null || !StartFlag.isStart)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            this.InitBuild();
        }
    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Must run before the other members: it creates the caches and activates Play Games, which
    /// makes it Social.Active, and the later casts to PlayGamesPlatform and PlayGamesLocalUser
    /// depend on that. EnableSavedGames turns on the saved-game client used by the cloud methods.
    /// </summary>
    public void InitBuild()
    {
        this.profileCache = new Dictionary<string, IUserProfile>();
        this.profileIconCache = new Dictionary<string, Sprite>();
        this.profileIconIsLoading = new Dictionary<string, bool>();
        this.playerInfo = new CharacterData();
        // When SettingData does not exist yet, flagCode keeps its default value.
        if(SettingData.Instance != null)
        {
            this.playerInfo.flagCode = SettingData.Instance.nationFlagCode;
        }

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        this.achievementCache = new Dictionary<string, bool>();
    }

    /// <summary>
    /// Copies the signed-in user's name, id and avatar URL into DataClass's game data, along with
    /// the equipped items and flag code, then starts fetching the avatar so GetProfileIcon can
    /// return it later.
    /// </summary>
    public void SettingPlayerInfo()
    {
        GameData data = DataClass.Instance.gameData;
        data.playerData = new CharacterData();
        data.playerData.name = ((GooglePlayGames.PlayGamesLocalUser)UnityEngine.Social.localUser).userName;
        data.playerData.id = ((GooglePlayGames.PlayGamesLocalUser)UnityEngine.Social.localUser).id;
        data.playerData.avatarURL = ((GooglePlayGames.PlayGamesLocalUser)UnityEngine.Social.localUser).AvatarURL;
        data.playerData.equippedItemList = DataClass.Instance.userData.equippedItemList;
        data.playerData.flagCode = SettingData.Instance.nationFlagCode;


        this.LoadProfileIcon(data.playerData.avatarURL);
    }

    /// <summary>
    /// If already authenticated, the callback gets true at once without contacting the service;
    /// otherwise it gets the authentication result.
    /// </summary>
    public void SignIn(Action<bool> callback = null)
    {
        if(!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            UnityEngine.Social.localUser.Authenticate((bool success) => {
                if (callback != null)
                {
                    callback(success);
                }
            });
        }
        else
        {
            if(callback != null)
            {
                callback(true);
            }
        }
    }

    public void SignOut()
    {
        if(PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    public bool IsAuthenticated()
    {
        return(PlayGamesPlatform.Instance.IsAuthenticated());
    }

    /// <summary>
    /// Signs in first when needed and opens the board only if that succeeds; a failed sign-in shows
    /// nothing.
    /// </summary>
    public void ShowLeaderboardUI(string boardID = null)
    {
        if (this.IsAuthenticated())
        {
            this.LeaderboardUI(boardID);
        }
        else
        {
            this.SignIn((bool success) => {
                if(success)
                {
                    this.LeaderboardUI(boardID);
                }
            });
        }
    }

    void LeaderboardUI(string boardID = null)
    {
        // A null or empty id opens the list of all leaderboards; any other id opens that board
        // directly.
        if (string.IsNullOrEmpty(boardID))
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }
        else
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(boardID);
        }
    }

    public void ShowAchievementsUI()
    {
        if (this.IsAuthenticated())
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            this.SignIn((bool success) => {
                if (success)
                {
                    UnityEngine.Social.ShowAchievementsUI();
                }
            });
        }
    }

    /// <summary>
    /// Maps achievement id to whether it is known to be unlocked; LoadAchievement seeds it and each
    /// report updates it.
    /// </summary>
    Dictionary<string, bool> achievementCache;
    /// <summary>
    /// Signed-out callers get false. An achievement the cache already marks done returns true with
    /// no network call. Otherwise 100 percent progress is reported and the result stored, so a
    /// failed report leaves false and the next call reports again.
    /// </summary>
    public void UnlockAchievement(string achievementID, Action<bool> callback = null)
    {
        if(!this.IsAuthenticated())
        {
            if(callback != null)
            {
                callback(false);
            }
            return;
        }

        if(achievementCache.ContainsKey(achievementID) && achievementCache[achievementID])
        {
            if(callback != null)
            {
                callback(true);
            }
            return;
        }

        UnityEngine.Social.ReportProgress(achievementID, 100.0f, (bool success) =>
        {
            if(achievementCache.ContainsKey(achievementID))
            {
                achievementCache[achievementID] = success;
            }
            else
            {
                achievementCache.Add(achievementID, success);
            }

            if (callback != null)
            {
                callback(success);
            }
        });
    }

    /// <summary>
    /// Forwards to the platform's incremental API, with no cache lookup and no sign-in check.
    /// </summary>
    public void IncrementAchievement(string achievementID, int step, Action<bool> callback = null)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(achievementID, step, (bool success) => {
            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public void ReportScore(long score, string leaderboardID, Action<bool> callback = null)
    {
        // When not signed in, the callback gets false and nothing is reported.
        if(!IsAuthenticated())
        {
            if(callback != null)
            {
                callback(false);
            }
            return;
        }

        UnityEngine.Social.ReportScore(score, leaderboardID, (bool success) => {
            if(callback != null)
            {
                callback(success);
            }
        });
    }

    /// <summary>
    /// Stores or replaces the page under its leaderboard id for the cached-leaderboard methods to
    /// read.
    /// </summary>
    void OnLoadRankingcomplete(GooglePlayGames.BasicApi.LeaderboardScoreData data)
    {
        this.leaderboardCache[data.Id] = data;
    }

    public GooglePlayGames.BasicApi.LeaderboardScoreData GetLeaderboardCache(string leaderboardId)
    {
        if (this.leaderboardCache == null || !this.leaderboardCache.ContainsKey(leaderboardId))
        {
            return null;
        }
        return this.leaderboardCache[leaderboardId];
    }


    /// <summary>
    /// Merges a new score into the cached page and recounts the local player's rank from it, with
    /// no network call. scoreOrderType 0 treats lower values as better; 1 treats higher as better.
    /// Returns -1 when there is no page or no player score.
    /// </summary>
    public int UpdatePlayerScoreCachedLeaderboard(string leaderboardId, long score, int scoreOrderType)
    {

        if (this.leaderboardCache == null)
        {
            this.leaderboardCache = new Dictionary<string, GooglePlayGames.BasicApi.LeaderboardScoreData>();
        }

        if (!this.leaderboardCache.ContainsKey(leaderboardId))
        {

            return -1;
        }

        if (this.leaderboardCache[leaderboardId] == null)
        {

            // A null entry is removed, so later lookups see the id as missing.
            this.leaderboardCache.Remove(leaderboardId);
            return -1;
        }

        if (this.leaderboardCache[leaderboardId].PlayerScore == null)
        {
            return -1;
        }

        // A stored value of 0 counts as no score yet and is always replaced; otherwise the new
        // score is kept only if it beats the stored one in the chosen order.
        if (this.leaderboardCache[leaderboardId].PlayerScore.value == 0)
        {
            this.leaderboardCache[leaderboardId].PlayerScore.value = score;
        }
        else if ((scoreOrderType == 0 && this.leaderboardCache[leaderboardId].PlayerScore.value > score) ||
            (scoreOrderType == 1 && this.leaderboardCache[leaderboardId].PlayerScore.value < score))
        {
            this.leaderboardCache[leaderboardId].PlayerScore.value = score;
        }


        IScore[] socialPlatformScores;
        if (this.leaderboardCache[leaderboardId].Scores != null)
        {
            socialPlatformScores = this.leaderboardCache[leaderboardId].Scores;
        }
        else
        {
            socialPlatformScores = new IScore[] { };
        }

        // minRank ends as the best positive rank in the page and is where counting starts; the
        // first non-null entry sets it whatever its rank.
        int minRank = -1;
        bool hasPlayerData = false;
        for (int i = 0; i < socialPlatformScores.Length; i++)
        {
            if (socialPlatformScores[i] == null)
            {
                continue;
            }

            if (socialPlatformScores[i].userID == this.playerInfo.id)
            {
                // The player's row takes the merged value, so the re-sort below places it by that
                // value.
                socialPlatformScores[i].value = this.leaderboardCache[leaderboardId].PlayerScore.value;
                hasPlayerData = true;
            }

            if(minRank == -1 || (minRank > socialPlatformScores[i].rank && socialPlatformScores[i].rank > 0))
            {
                minRank = socialPlatformScores[i].rank;
            }
        }

        if(!hasPlayerData)
        {
            // When the page lacks the player, the player score is added and the array is reread so
            // it takes part in the sort.
            this.leaderboardCache[leaderboardId].AddScore(this.leaderboardCache[leaderboardId].PlayerScore as PlayGamesScore);
            socialPlatformScores = this.leaderboardCache[leaderboardId].Scores;

            if (this.leaderboardCache[leaderboardId].PlayerScore.rank < minRank && this.leaderboardCache[leaderboardId].PlayerScore.rank > 0)
            {
                minRank = this.leaderboardCache[leaderboardId].PlayerScore.rank;
            }
        }


        // Order 0 sorts ascending; any other value sorts descending.
        if (scoreOrderType == 0)
        {
            socialPlatformScores = socialPlatformScores.OrderBy(element => element.value).ToArray();
        }
        else
        {
            socialPlatformScores = socialPlatformScores.OrderByDescending(element => element.value).ToArray();
        }

        // Ranks are dense from minRank and step up only where the value changes. Example: minRank
        // 3 and sorted values 10, 10, 20 with the player at 20 count 3, 3, then 4, so 4 is
        // returned.
        if(minRank <= 0) { minRank = 1; }
        long value = socialPlatformScores[0].value;
        for (int i = 0; i < socialPlatformScores.Length; i++)
        {
            if(socialPlatformScores[i].value != value)
            {
                minRank += 1;
            }

            if (socialPlatformScores[i].userID == this.playerInfo.id)
            {
                return minRank;
            }

            value = socialPlatformScores[i].value;
        }

        // A player id not found among the sorted scores gives rank 1.
        return 1;
    }

    /// <summary>
    /// Finds the score at a given rank with the same dense counting as
    /// UpdatePlayerScoreCachedLeaderboard. Returns null when there is no page, no scores, or no
    /// entry reaches that rank.
    /// </summary>
    public IScore GetScoreDataFromCachedLeaderboard(string leaderboardId, int rank, int scoreOrderType)
    {
        if (this.leaderboardCache == null)
        {
            this.leaderboardCache = new Dictionary<string, GooglePlayGames.BasicApi.LeaderboardScoreData>();
        }

        if (!this.leaderboardCache.ContainsKey(leaderboardId))
        {
            return null;
        }

        if (this.leaderboardCache[leaderboardId] == null)
        {

            this.leaderboardCache.Remove(leaderboardId);
            return null;
        }

        if (this.leaderboardCache[leaderboardId].Scores == null)
        {
            return null;
        }


        IScore[] socialPlatformScores;
        if (this.leaderboardCache[leaderboardId].Scores != null)
        {
            socialPlatformScores = this.leaderboardCache[leaderboardId].Scores;
        }
        else
        {
            socialPlatformScores = new IScore[] { };
        }

        if(socialPlatformScores.Length == 0)
        {
            return null;
        }

        int minRank = -1;
        for (int i = 0; i < socialPlatformScores.Length; i++)
        {

            if (minRank == -1 || (minRank > socialPlatformScores[i].rank && socialPlatformScores[i].rank > 0))
            {
                minRank = socialPlatformScores[i].rank;
            }
        }

        if (scoreOrderType == 0)
        {
            socialPlatformScores = socialPlatformScores.OrderBy(element => element.value).ToArray();
        }
        else
        {
            socialPlatformScores = socialPlatformScores.OrderByDescending(element => element.value).ToArray();
        }

        if (minRank <= 0) { minRank = 1; }

        long value = socialPlatformScores[0].value;
        for (int i = 0; i < socialPlatformScores.Length; i++)
        {
            if (socialPlatformScores[i].value != value)
            {
                minRank += 1;
            }

            // Tied values share a rank, and the first of them in sort order is returned. Example:
            // minRank 1 and values 50, 50, 40 in descending order: rank 1 gives the first 50, rank
            // 2 gives 40, and rank 3 gives null.
            if (minRank == rank)
            {
                return socialPlatformScores[i];
            }

            value = socialPlatformScores[i].value;
        }

        return null;
    }

    /// <summary>
    /// Requests up to 25 public daily scores centred on the player, records the player's rank from
    /// them (0 if absent) and passes the rank and page to the callback; this method does not add
    /// the page to leaderboardCache.
    /// </summary>
    public void LoadRankFromLeaderboard(string leaderboardID, Action<int, GooglePlayGames.BasicApi.LeaderboardScoreData> callback)
    {
        PlayGamesPlatform.Instance.LoadScores(leaderboardID, GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered, 25,
            GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Daily,
        (GooglePlayGames.BasicApi.LeaderboardScoreData data) =>
        {
            this.currentRank = 0;
            List<string> users = new List<string>();
            foreach (IScore score in data.Scores)
            {
                users.Add(score.userID);
                if(score.userID.Equals(this.playerInfo.id))
                {
                    this.currentRank = score.rank;
                }
            }

            callback(this.currentRank, data);
        });
    }

    /// <summary>
    /// Adds loaded profiles that are not cached yet and passes the whole cache to the callback, so
    /// it can hold more users than were asked for.
    /// </summary>
    public void LoadUserProfile(string[] users, Action<Dictionary<string, IUserProfile>> callback)
    {
        UnityEngine.Social.LoadUsers(users, (IUserProfile[] userProfiles) => {

            if (this.profileCache == null)
            {
                this.profileCache = new Dictionary<string, IUserProfile>();
            }

            for (int i = 0; i < userProfiles.Length; i++)
            {
                if (this.profileCache.ContainsKey(userProfiles[i].id))
                {
                    continue;
                }

                this.profileCache.Add(userProfiles[i].id, userProfiles[i]);
            }

            callback(this.profileCache);
        });
    }

    /// <summary>
    /// Linear search that returns the first profile with the id, or null.
    /// </summary>
    IUserProfile FindUser(IUserProfile[] users, string id)
    {
        IUserProfile found = null;
        for (int i = 0; i < users.Length; i++)
        {
            if (users[i].id.Equals(id))
            {
                found = users[i];
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Reads only the cache; returns null for an unknown id or when the cache is null.
    /// </summary>
    public IUserProfile GetPlayerInfoFromId(string userId)
    {
        if (this.profileCache == null)
        {
            return null;
        }

        if (this.profileCache.ContainsKey(userId))
        {
            return this.profileCache[userId];
        }

        return null;
    }

    public IUserProfile GetMyLPlayerInfo()
    {
        // The cache is keyed by user id, so the local player's id finds its profile.
        string key = UnityEngine.Social.localUser.id;
        if (this.profileCache.ContainsKey(key))
        {
            return this.profileCache[key];
        }

        return null;
    }

    /// <summary>
    /// Set by the last LoadRankFromLeaderboard; 0 before any load or when the player was absent.
    /// </summary>
    public int GetPlayerRank()
    {
        return this.currentRank;
    }

    /// <summary>
    /// True only once a sprite is cached; a download still in progress gives false.
    /// </summary>
    public bool IsProfileIcon(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }

        if (this.profileIconCache == null || !this.profileIconCache.ContainsKey(url))
        {
            return false;
        }

        return true;
    }

    public Sprite GetProfileIcon(string url)
    {
        if(string.IsNullOrEmpty(url))
        {
            return null;
        }

        if (this.profileIconCache == null || !this.profileIconCache.ContainsKey(url))
        {
            return null;
        }

        return this.profileIconCache[url];
    }

    /// <summary>
    /// Falls back to the named SpriteProvider sprite while starting a download, so a later call
    /// with the same URL can return the real icon.
    /// </summary>
    public Sprite GetProfileIcon(string url, string spriteImgName)
    {
        Sprite icon = GetProfileIcon(url);
        if(icon == null)
        {
            //해당 이미지도 없고 스프라잇 이미지도 없을 경우 서버에서 가져옴
            LoadProfileIcon(url);
            return SpriteProvider.Instance.GetSprite(spriteImgName);
        }

        return icon;
    }

    /// <summary>
    /// Starts at most one download per URL. It skips null, empty or "ios" URLs, a URL whose
    /// download is running, and a URL already cached.
    /// </summary>
    public void LoadProfileIcon(string url)
    {
        if(this.profileIconIsLoading == null)
        {
            this.profileIconIsLoading = new Dictionary<string, bool>();
        }

        if(string.IsNullOrEmpty(url) || url.Equals("ios"))
        {
            return;
        }

        if (this.profileIconIsLoading.ContainsKey(url) && this.profileIconIsLoading[url] == true)
        {
            return;
        }

        if (this.profileIconCache != null && this.profileIconCache.ContainsKey(url))
        {
            return;
        }

        // The flag is set before the coroutine starts, so another call in the same frame does not
        // start a second download.
        this.profileIconIsLoading[url] = true;
        this.StartCoroutine(LoadWWWProfileIcon(url));
    }

    /// <summary>
    /// Caches, under the URL, the SpriteProvider sprite named by that same string, once; an
    /// existing entry is not replaced.
    /// </summary>
    public void SaveProfileIcon(string url)
    {
        if(this.profileIconCache == null)
        {
            this.profileIconCache = new Dictionary<string, Sprite>();
        }

        if (string.IsNullOrEmpty(url) || url.Equals("ios"))
        {
            return;
        }

        if (this.profileIconCache != null && this.profileIconCache.ContainsKey(url))
        {
            return;
        }

        this.profileIconCache[url] = SpriteProvider.Instance.GetSprite(url);
    }

    IEnumerator LoadWWWProfileIcon(string url)
    {
        // When the network is unreachable the loading flag is cleared, so a later LoadProfileIcon
        // call for this URL tries again.
        if(Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(url))
        {
            WWW www = new WWW(url);
            yield return www;

            this.profileIconIsLoading[url] = false;
            if (this.profileIconCache == null)
            {
                this.profileIconCache = new Dictionary<string, Sprite>();
            }
            // A texture that is not larger than 10 pixels on both sides is not cached, so a bad
            // download leaves no entry and a later LoadProfileIcon can retry. The (0,0) pivot is
            // the sprite's bottom-left corner.
            if (www.texture.width > 10 && www.texture.height > 10)
            {
                this.profileIconCache[url] = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.0f, 0.0f));
            }

            www.Dispose();
            www = null;
        }
        else
        {
            this.profileIconIsLoading[url] = false;
        }
    }

    // 클라우드에 저장
    public void CloudSave()
    {
        // The loading object is shown before sign-in; if sign-in fails it is hidden and a
        // noConnect toast is shown.
        GameObjectProvider.Instance.StartupObject("loading");
        this.SignIn((bool success) => { if (success){this.OpenCloudSaveData();}
            else{GameObjectProvider.Instance.QuitObject("loading");
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), string.Empty);
            }
        });
    }

    /// <summary>
    /// Same sign-in handling as CloudSave, but it opens the load picker.
    /// </summary>
    public void CloudLoad()
    {
        GameObjectProvider.Instance.StartupObject("loading");
        this.SignIn((bool success) => { if (success){this.OpenCloudLoadData();}
            else
            {
                GameObjectProvider.Instance.QuitObject("loading");
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), string.Empty);
            }
        });
    }

    void OpenCloudSaveData()
    {
        // isSaving must be set before the picker opens, because OnSavedGameSelected and
        // OnSavedGameOpened branch on it. The save picker shows one slot and allows creating and
        // deleting entries.
        this.isSaving = true;
        ((PlayGamesPlatform)UnityEngine.Social.Active).SavedGame.ShowSelectSavedGameUI("Save game progress", 1u, true, true, this.OnSavedGameSelected);
    }

    void OpenCloudLoadData()
    {
        // The load picker offers no create or delete option.
        this.isSaving = false;
        ((PlayGamesPlatform)UnityEngine.Social.Active).SavedGame.ShowSelectSavedGameUI("Select saved game to load", 1u, false, false, this.OnSavedGameSelected);
    }

    /// <summary>
    /// A cancelled or failed selection ends the flow with the noCloud toast.
    /// </summary>
    public void OnSavedGameSelected(GooglePlayGames.BasicApi.SavedGame.SelectUIStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SelectUIStatus.SavedGameSelected)
        {
            // The open call below settles conflicts itself by keeping the version with the longest
            // play time.
            string filename = game.Filename;

            if (this.isSaving)
            {
                // A new slot created in the save picker can carry no filename, so one is built
                // from the current time.
                if (filename == null || filename.Length == 0)
                {
                    filename = "save" + DateTime.Now.ToBinary();
                }
            }

            ((PlayGamesPlatform)UnityEngine.Social.Active).SavedGame.OpenWithAutomaticConflictResolution(filename, GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, this.OnSavedGameOpened);
        }
        else
        {
            GameObjectProvider.Instance.QuitObject("loading");
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noCloud"), string.Empty);
        }
    }

    /// <summary>
    /// On success, saving writes the user data and its play time; loading first stores the slot's
    /// play time in seconds in totalPlayTime and then reads the slot's bytes.
    /// </summary>
    public void OnSavedGameOpened(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            if(this.isSaving)
            {
                this.SaveGame(game, DCFileManager.ToByteArray(DataClass.Instance.userData), DataClass.Instance.userData.totalPlayTime);
            }
            else
            {
                this.totalPlayTime = game.TotalTimePlayed.TotalSeconds;
                ((PlayGamesPlatform)UnityEngine.Social.Active).SavedGame.ReadBinaryData(game, this.OnSavedGameLoaded);
            }
            
        }
        else
        {
            GameObjectProvider.Instance.QuitObject("loading");
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noCloud"), "help_bt");
        }
    }

    /// <summary>
    /// All overloads lead to the TimeSpan version: the string one encodes UTF-8, and the double
    /// ones take seconds. Example: 3600.0 becomes a one-hour TimeSpan.
    /// </summary>
    private void SaveGame(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game, string savedData, double playTime = 0)
    {
        TimeSpan totalPlaytime = TimeSpan.FromSeconds(playTime);
        this.SaveGame(game, System.Text.Encoding.UTF8.GetBytes(savedData), totalPlaytime);
    }

    private void SaveGame(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game, byte[] savedData, double playTime = 0)
    {
        TimeSpan totalPlaytime = TimeSpan.FromSeconds(playTime);
        this.SaveGame(game, savedData, totalPlaytime);
    }


    /// <summary>
    /// Commits the bytes with the new play time and a description built from Bucks and Coin;
    /// OnSavedGameWritten ends the flow.
    /// </summary>
    private void SaveGame(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        GooglePlayGames.BasicApi.SavedGame.ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder builder = new GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder()
            .WithUpdatedPlayedTime(totalPlaytime)
            .WithUpdatedDescription("Bucks : " + DataClass.Instance.userData.Bucks + ", Coin : " + DataClass.Instance.userData.Coin);

        GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate updatedMetadata = builder.Build();
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, this.OnSavedGameWritten);
    }


    /// <summary>
    /// Selects the branch the shared saved-game callbacks take; only OpenCloudSaveData and
    /// OpenCloudLoadData write it.
    /// </summary>
    private bool isSaving;
    double totalPlayTime;

    /// <summary>
    /// Replaces the local user data with the downloaded copy through the "userData" file record,
    /// runs DataInit, saves it locally, then sends GLOBAL_INIT to the main FSM. An exception at any
    /// step shows the cloudLoadNO toast instead, and any steps already done stay applied.
    /// </summary>
    public void OnSavedGameLoaded(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        GameObjectProvider.Instance.QuitObject("loading");

        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            try
            {
                UserData oldData = DataClass.Instance.userData;

                UserData restoreData = DCFileManager.ByteArrayToObject<UserData>(data);
                DCFileData fileData = DCFileManager.getFileData("userData");
                fileData.FileBody = restoreData;

                DataClass.Instance.userData = fileData.FileBody as UserData;
                DataClass.Instance.userData.DataInit();
                DataClass.Instance.SaveUserData();

                GameControl.Instance.fsm.SendEvent("GLOBAL_INIT");
            }
            catch
            {
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudLoadNO"), string.Empty);
            }
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudLoadNO"), string.Empty);
        }

    }

    public void OnSavedGameWritten(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        // The loading object is hidden before the toast, whatever the commit result.
        GameObjectProvider.Instance.QuitObject("loading");

        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudSaveOK"), string.Empty);
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudSaveNO"), string.Empty);
        }

    }

    /// <summary>
    /// Seeds the cache with each achievement's completed state from the server, so
    /// UnlockAchievement can skip reports for ones already done.
    /// </summary>
    public void LoadAchievement()
    {
        if(this.achievementCache == null)
        {
            this.achievementCache = new Dictionary<string, bool>();
        }

        UnityEngine.Social.LoadAchievements((IAchievement[] achievements) => 
        {
            for(int i = 0; i < achievements.Length; i++)
            {
                if (this.achievementCache.ContainsKey(achievements[i].id))
                {
                    this.achievementCache[achievements[i].id] = achievements[i].completed;
                }
                else
                {
                    this.achievementCache.Add(achievements[i].id, achievements[i].completed);
                }
            }
        });
    }

}

/// <summary>
/// Plain holder for a user id, a name and a score value.
/// </summary>
public class LPlayerInfo
{
    public string userID;
    public string userName;
    public long value;

    public LPlayerInfo() { }
    public LPlayerInfo(string userID, string userName, long value)
    {
        this.userID = userID;
        this.userName = userName;
        this.value = value;
    }
}
