/*
 * Runs one-on-one online matches over the Firebase Realtime Database as a single persistent
 * MonoBehaviour. EnterRoom drives matchmaking: it publishes the player's profile under user, then
 * either joins the first room not yet full in the mode's air or shot list as team B, or creates a
 * room of its own as team A along with a battle node. Once both sides call BattleReady, Update
 * sends a rising ping number every 1.5 seconds, and UpdateBattleScore writes the player's whole
 * score list. A ChildChanged listener on the rival's battle subtree reads the rival's pings and
 * scores, and after too long a silence the match falls back to a bot. Each request starts a
 * timeout coroutine stored in a shared field; the request's answer stops it, and whichever comes
 * first is the one that reaches the caller.
 */
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Kept as a single live instance through Instance; its room path, team letter and ping counters
/// are shared by all the calls below.
/// </summary>
public class FirebaseDBManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own game object in Awake.
    /// </summary>
    public static FirebaseDBManager Instance;

    /// <summary>
    /// Full database path of the current room, such as /room/air/room_&lt;id&gt;; battle paths are
    /// built by appending it to /battle/.
    /// </summary>
    public string roomName;
    /// <summary>
    /// True while HandleVisitRoomChanged is registered on roomName, so RoomListenerRemove
    /// unregisters it at most once.
    /// </summary>
    private bool isRoom;
    /// <summary>
    /// Rival id: taken from a free room's AID by CheckRoom, or from the BID change seen by
    /// HandleVisitRoomChanged; used by the parameterless LoadUserData.
    /// </summary>
    public string vsPlayerID;
    /// <summary>
    /// "A" for the room creator, "B" for the joiner, empty when no room is held; it picks which
    /// battle subtree this client writes.
    /// </summary>
    public string teamType;

    /// <summary>
    /// Raised with the new rival id when a second player fills a room this client created.
    /// </summary>
    public DCAction<string> OnVSPlayerChange;

    /// <summary>
    /// Seconds before DelayBooleanData or DelayStringData answers a data request as failed.
    /// </summary>
    private float delayTime = 5f;
    /// <summary>
    /// Seconds before a ping is reported as timed out (state 1).
    /// </summary>
    private float delayPingTime = 3f;

    /// <summary>
    /// Rival subtree being listened to, /battle/&lt;roomName&gt;/&lt;rival team&gt;.
    /// </summary>
    public string battleName;
    /// <summary>
    /// True while BattleScoreChanged is registered on battleName.
    /// </summary>
    private bool isBattle;
    /// <summary>
    /// This client's own shots in order; the whole list is re-sent with each score so the rival can
    /// catch up on any it missed.
    /// </summary>
    List<float> scoreList;
    /// <summary>
    /// Ping counter written to this team's isReady; 0 stops the Update loop, BattleReady sets it to
    /// 1 and each ping adds one.
    /// </summary>
    public int pingNumber;
    /// <summary>
    /// Seconds since the last ping was sent.
    /// </summary>
    private float pingTime;
    /// <summary>
    /// Seconds since the rival's isReady last changed; over 5 the rival is treated as gone.
    /// </summary>
    private float pingReceiveTime;
    /// <summary>
    /// Seconds since the rival's last new score; over 14 the rival is treated as gone.
    /// </summary>
    private float shootingTime;
    /// <summary>
    /// Number of rival scores already applied, so only new entries in the rival's list are handled.
    /// </summary>
    private int scoreCount;

    /// <summary>
    /// Timeout guard for the current data request; a request's answer is only delivered while this
    /// is non-null.
    /// </summary>
    IEnumerator coroutineData;
    /// <summary>
    /// Timeout guard for the current ping, kept apart from coroutineData.
    /// </summary>
    IEnumerator coroutinePing;
    /// <summary>
    /// The first instance keeps itself and configures the database; any later duplicate removes
    /// itself so only one set of listeners exists.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            SettingDB();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs only during a live match: isVSReady is set by the rival's first ping, and pingNumber is
    /// made positive by BattleReady.
    /// </summary>
    private void Update()
    {
        if (!DataClass.Instance.gameData.isVSReady || pingNumber <= 0) return;

        pingTime += Time.deltaTime;
        pingReceiveTime += Time.deltaTime;
        shootingTime += Time.deltaTime;
        // Sends a ping every 1.5 seconds; the rival sees each one as a change because pingNumber
        // grows every time.
        if (pingTime > 1.5f)
        {
            pingTime = 0f;
            BattlePing((state) =>
            {
                switch (state)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                }
            });
        }

        // With pings every 1.5 seconds, 5 seconds without a rival ping means about three missed
        // pings, and 14 seconds without a rival shot means the rival stopped shooting; either ends
        // the online match.
        if (pingReceiveTime > 5f || shootingTime > 14)
        {
            DataClass.Instance.gameData.isVSReady = false;
            pingNumber = 0;
            pingReceiveTime = 0f;
            shootingTime = 0f;

            // From here on the rival is simulated: the live flags and timers were cleared above,
            // and a simulation object for the selected mode is started.
            DataClass.Instance.gameData.vsPlayerData.isBot = true;

            switch (DataClass.Instance.gameData.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    GameObjectProvider.Instance.StartupObject("simulation-airgunRivalVS");
                    break;
                case DCGameMode.ShotGun:
                    GameObjectProvider.Instance.StartupObject("simulation-shotgunRivalVS");
                    break;
                case DCGameMode.AirPistol:
                    GameObjectProvider.Instance.StartupObject("simulation-airgunRivalVS");
                    break;
            }
        }

    }

    /// <summary>
    /// Points the default Firebase app at the database URL for the editor and creates the score
    /// list used by UpdateBattleScore.
    /// </summary>
    private void SettingDB()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://YOUR_FIREBASE_PROJECT.firebaseio.com/");
        scoreList = new List<float>();
    }

    //방 영입 프로세스 = 유저정보 저장 -> 자리 찾는 함수하나 만들어서  -> 만약 기존 자리가 없으면 방을 만들고 -> 있으면 방 입장(join) -> 내 아이디로 방 만들기 -> 리스너 등록
    public void EnterRoom(Action<string> callback = null)
    {
        // Entry cost is looked up by the match tier index in the game data.
        var gd = DataClass.Instance.gameData;
        // The tier's entry cost is lent to the match: short of it, no match; given back when no
        // room is had, and by CheckGameConfirmAndRestoreCost when the match is left before aiming.
        DCCost cost = AppData.Instance.matchRewardCost[gd.MatchRewardIndex];
        // When the cost cannot be paid, the callback gets an empty team and no room is sought.
        if (!DataClass.Instance.userData.ConsumeCost(cost)) { NotEnoughCredit.PopNotEnoughDlg(cost); if (callback != null) callback(string.Empty); return; }
        // Appended after the caller's callback, so it runs second: an empty team means no room was
        // had, so the cost is given back; user data is saved in either case. After this += the
        // callback is never null.
        callback += team => { if (string.IsNullOrEmpty(team)) DataClass.Instance.userData.AddCost(cost); DataClass.Instance.SaveUserData(); };
        SaveUserData((success) =>
        {
            // Cleared before matchmaking so a failed create or join reports an empty team even if
            // an earlier match set one.
            teamType = string.Empty;
            if (success)
            {
                CheckRoom((roomID) =>
                {
                    // No free room was found, so this player opens one as team A, creates the
                    // battle node at once and listens to the B subtree.
                    if (string.IsNullOrEmpty(roomID))
                    {
                        CreateRoom(gd.playerData.id, (success1) =>
                        {
                            if (success1)
                            {
                                teamType = "A";
                                CreateBattle(gd.playerData.id);
                                BattleListenerADD("B");
                            }
                            if (callback != null) callback(teamType);

                        });
                    }
                    else
                    {
                        // Joins the free room as B; vsPlayerID was filled from that room's AID by
                        // CheckRoom and is written back as AID.
                        JoinRoom(roomID, gd.playerData.id, vsPlayerID, (success1) =>
                        {
                            Debug.Log("JoinRoom_success1:" + success1);
                            if (success1)
                            {
                                teamType = "B";
                                BattleListenerADD("A");
                            }
                            if (callback != null) callback(teamType);

                        });
                    }
                });                
            }
            else
            {
                if (callback != null) callback(teamType);
            }
        });
    }

    /// <summary>
    /// Room teardown by role: A owns the room node, so it deletes the room and then its profile; B
    /// only deletes its own profile.
    /// </summary>
    public void RemoveRoomPart()
    {
        if (teamType.Equals("A"))
        {
            RemoveRoom((success) =>
            {
                if (success)
                {
                    RemoveUserData((success1) =>
                    {
                        if (success1)
                        {

                        }
                    });
                }
            });
        }
        else if (teamType.Equals("B"))
        {
            RemoveUserData((success1) =>
            {
                if (success1)
                {

                }
            });
        }
    }

    /// <summary>
    /// Setting pingNumber to 0 stops the Update loop at once; only team A deletes the battle node
    /// and then clears the saved room name.
    /// </summary>
    public void RemoveBattlePart()
    {
        pingNumber = 0;
        if (teamType.Equals("A"))
        {
            RemoveBattle((success) =>
            {
                if (success)
                {
                    roomName = string.Empty;
                    DataClass.Instance.userData.roomName = string.Empty;
                }
            });
        }
    }

    /// <summary>
    /// Deletes the battle node for the given room path, whatever the team, and clears the room name
    /// once the delete succeeds.
    /// </summary>
    public void RemoveBattlePart(string path)
    {
        roomName = path;
        RemoveBattle((success) =>
        {

            if (success)
            {

                roomName = string.Empty;
                DataClass.Instance.userData.roomName = string.Empty;
            }
        });
    }

    //네트워크가 연결되어있는지 확인
    public bool CheckNetwork()
    {
        // Reports no network when the device is offline, when the language setting is
        // "chinaSimple", or when running on an iPhone player or the macOS editor; callers then
        // answer as failed without touching the database.
        if(Application.internetReachability == NetworkReachability.NotReachable || (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")) || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Timeout guard shared by the database calls: if the request has not answered within delayTime
    /// seconds, the caller gets false. Only one request can be guarded at a time because
    /// coroutineData is one field; a newer request overwrites it.
    /// </summary>
    private IEnumerator DelayBooleanData(Action<bool> callback)
    {
        yield return new WaitForSeconds(delayTime);
        if (callback != null) callback(false);

        coroutineData = null;
    }

    /// <summary>
    /// String form of the timeout guard: after delayTime seconds the caller gets an empty string,
    /// which callers read as no room.
    /// </summary>
    private IEnumerator DelayStringData(Action<string> callback)
    {
        yield return new WaitForSeconds(delayTime);
        if (callback != null) callback(string.Empty);

        coroutineData = null;
    }

    /// <summary>
    /// Publishes this player's profile under /user/&lt;id&gt; so a rival can read it through
    /// LoadUserData.
    /// </summary>
    public void SaveUserData(Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }

        var gd = DataClass.Instance.gameData;
        var ud = DataClass.Instance.userData;
        // The guard starts before the write; the first of timeout or answer reaches the callback.
        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        //장비목록 스트링으로 만드는 거
        string equipStr = ud.equippedItemList != null ? GetEquipListToString(ud.equippedItemList) : GetEquipListToString(gd.playerData.equippedItemList);
        string flagCode = SettingData.Instance.nationFlagCode;
        UserInfo userInfo = new UserInfo(gd.playerData.name, gd.playerData.avatarURL, equipStr, flagCode);
        Dictionary<string, System.Object> userValues = userInfo.ToDictionary();
        
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // Multi-path update keyed by the full path, so the whole profile node is replaced with
        // these four fields.
        childUpdates["/user/" + gd.playerData.id] = userValues;

        // ContinueWithOnMainThread runs the continuation on Unity's main thread, where
        // StopCoroutine and the callbacks may touch game objects.
        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Finds a room to join: reads the whole room list for the mode and answers with the key of the
    /// first one whose isFull is false, or empty when none exists, the read fails or the timeout
    /// fires.
    /// </summary>
    public void CheckRoom(Action<string> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(string.Empty);
            return;
        }

        coroutineData = DelayStringData(callback);
        StartCoroutine(coroutineData);

        // AirGun and AirPistol share the air list; only ShotGun uses shot, matching where
        // CreateRoom writes.
        string roomPath = "/room/air/";
        if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun)
            roomPath = "/room/shot/";

        var roomReference = FirebaseDatabase.DefaultInstance.RootReference.Child(roomPath);
        roomReference.GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (coroutineData != null)
            {
                string newRoomID = string.Empty;
                StopCoroutine(coroutineData);
                if (task.IsCompleted && !task.IsFaulted)
                {
                    DataSnapshot dataSnapshot = task.Result;
                    if (dataSnapshot.Value != null)
                    {
                        Dictionary<string, System.Object> rooms = dataSnapshot.Value as Dictionary<string, System.Object>;
                        // Dictionary order decides which free room is taken when several exist.
                        foreach (KeyValuePair<string, System.Object> kv in rooms)
                        {
                            string roomKey = kv.Key;
                            Dictionary<string, System.Object> value = kv.Value as Dictionary<string, System.Object>;
                            // JoinRoom writes isFull true, so a filled room is skipped by later
                            // searches.
                            bool isFull = (bool)value["isFull"];
                            if (!isFull)
                            {
                                // 룸 찾음
                                vsPlayerID = (string)value["AID"];
                                newRoomID = roomKey;
                                break;
                            }
                        }
                    }
                }

                // The callback receives the room key only, such as room_<id>; JoinRoom adds the
                // mode prefix back.
                if (callback != null) callback(newRoomID);
            }
        });
    }

    /// <summary>
    /// Opens a room named after the creator's id, which also means one user can hold at most one
    /// room per mode.
    /// </summary>
    public void CreateRoom(string userID, Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }


        if (string.IsNullOrEmpty(userID))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);
        RoomListenerRemove();
        // ShotGun rooms go under shot and the air modes (AirGun, AirPistol) under air, where
        // CheckRoom searches for them.
        if (DataClass.Instance.gameData.selectedGameMode != DCGameMode.ShotGun)
            roomName = "/room/air/room_" + userID;
        else
            roomName = "/room/shot/room_" + userID;

        // A new room is marked not full, with the creator as AID and an empty BID for the joiner
        // to fill.
        RoomInfo teamAInfo = new RoomInfo(false, userID, string.Empty);
        Dictionary<string, System.Object> settingRoom = teamAInfo.ToDictionary();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[roomName] = settingRoom;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });

        // The BID listener is registered without waiting for the write, so a joiner arriving right
        // away is still seen.
        isRoom = true;
        FirebaseDatabase.DefaultInstance.GetReference(roomName).ChildChanged += HandleVisitRoomChanged;
    }

    /// <summary>
    /// Overwrites the chosen room with isFull true, AID joinID and BID userID; the change to BID
    /// fires HandleVisitRoomChanged on the creator's side.
    /// </summary>
    public void JoinRoom(string room, string userID, string joinID, Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }

        if (string.IsNullOrEmpty(userID))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);
        if (DataClass.Instance.gameData.selectedGameMode != DCGameMode.ShotGun)
            roomName = "/room/air/" + room;
        else
            roomName = "/room/shot/" + room;

        RoomInfo joinInfo = new RoomInfo(true, joinID, userID);
        Dictionary<string, System.Object> joinRoom = joinInfo.ToDictionary();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[roomName] = joinRoom;

        // The room path is saved to user data before the write answers, so it is kept even when
        // the join fails.
        DataClass.Instance.userData.roomName = roomName;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Unregisters the BID listener from roomName; this must run before roomName changes, since
    /// removal uses the same path.
    /// </summary>
    public void RoomListenerRemove()
    {
        if (isRoom)
        {
            isRoom = false;
            FirebaseDatabase.DefaultInstance.GetReference(roomName).ChildChanged -= HandleVisitRoomChanged;
        }
    }

    /// <summary>
    /// On the creator's side, a change to BID means a rival joined; its id is stored and passed on
    /// through OnVSPlayerChange.
    /// </summary>
    void HandleVisitRoomChanged(object sender, ChildChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        Debug.Log(string.Format("ChildChanged:{0}", args.Snapshot));
        if (teamType.Equals("A") && args.Snapshot.Key.Equals("BID"))
        {
            vsPlayerID = (string)args.Snapshot.Value;
            OnVSPlayerChange.doAction(vsPlayerID);
        }
    }

    //전투 시작버튼 눌렀을 시에 실행해줘야하는 함수
    public void CreateBattle(string userID, Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        // Battle data lives under /battle/ followed by the room path, so both players derive the
        // same node from roomName.
        string battlePath = "/battle/" + roomName;
        BattleInfo newBattle = new BattleInfo();
        // Counter reset so Update stays idle until BattleReady runs.
        pingNumber = 0;

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[battlePath] = newBattle.ToDictionary();

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted)
                {
                    DataClass.Instance.userData.roomName = roomName;
                    bValue = true;
                }

                if (callback != null) callback(bValue);
            }
        });
    }

    //전투 준비가 되면 실행해야하는 함수
    public void BattleReady(Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        // Same isReady field that BattlePing keeps bumping; the rival's listener treats any value
        // of at least 1 as ready.
        string readyPath = "/battle/" + roomName + "/" + teamType + "/isReady";

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // Ping counter, timers, score count and score list are reset together so a new battle
        // starts from empty rather than continuing the last one.
        pingNumber = 1;
        pingTime = 0;
        pingReceiveTime = 0;
        shootingTime = 0;
        scoreCount = 0;
        // Written as 1, the first ping the rival will see.
        childUpdates[readyPath] = pingNumber;
        scoreList.Clear();

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Ping has its own timeout field so a ping running every 1.5 seconds does not replace the
    /// guard of a score or room request in coroutineData.
    /// </summary>
    private IEnumerator DelayIntPing(Action<int> callback)
    {
        yield return new WaitForSeconds(delayPingTime);
        if (callback != null) callback(1);

        coroutinePing = null;
    }

    /// <summary>
    /// Sends one ping: the callback gets 0 when there is no network, room or team, 1 when the write
    /// fails or is not answered within delayPingTime, and 2 when it succeeds.
    /// </summary>
    public void BattlePing(Action<int> callback)
    {
        if (!CheckNetwork() || string.IsNullOrEmpty(roomName) || string.IsNullOrEmpty(teamType))
        {
            // Unlike the other calls, the callback is called without a null check, so a caller
            // must pass one.
            callback(0);
            return;
        }

        coroutinePing = DelayIntPing(callback);
        StartCoroutine(coroutinePing);

        string readyPath = "/battle/" + roomName + "/" + teamType + "/isReady";

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // Incremented before each write so the stored value always changes, since an unchanged
        // value would not raise ChildChanged for the rival.
        pingNumber++;
        childUpdates[readyPath] = pingNumber;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutinePing != null)
            {
                StopCoroutine(coroutinePing);

                if (updateTask.IsCompleted && !updateTask.IsFaulted)
                {
                    // 핑 종료
                    callback(2);
                }
                else
                {
                    callback(1);
                }
            }
        });
    }

    /// <summary>
    /// Appends the shot to the list and rewrites this team's node with the whole list and the
    /// current ping number.
    /// </summary>
    public void UpdateBattleScore(float score, Action<bool> callback = null)
    {
        if (!CheckNetwork() || string.IsNullOrEmpty(roomName) || string.IsNullOrEmpty(teamType))
        {
            if (callback != null) callback(false);
            return;
        }


        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        // Writing the team node replaces both current and isReady together.
        string scorePath = "/battle/" + roomName + "/" + teamType;
        // Example: after shots of 9.5 and 10.2 the list holds two entries and current becomes
        // "9.5,10.2".
        scoreList.Add(score);
        VSInfo vsInfo = new VSInfo(GetScoreListToString(scoreList), pingNumber);

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[scorePath] = vsInfo.ToDictionary();

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Unregisters BattleScoreChanged from battleName; must run before battleName is rebuilt.
    /// </summary>
    public void BattleListenerRemove()
    {
        if (isBattle)
        {
            isBattle = false;
            FirebaseDatabase.DefaultInstance.GetReference(battleName).ChildChanged -= BattleScoreChanged;
        }
    }

    /// <summary>
    /// Listens to the rival's subtree: creator A passes "B" and joiner B passes "A"; any earlier
    /// listener is removed first so only one is active.
    /// </summary>
    public void BattleListenerADD(string type)
    {
        BattleListenerRemove();

        isBattle = true;
        // Built from roomName, so the room must be set before this runs.
        battleName = "/battle/" + roomName + "/" + type;
        FirebaseDatabase.DefaultInstance.GetReference(battleName).ChildChanged += BattleScoreChanged;
    }

    /// <summary>
    /// Handles changes in the rival's battle subtree: current holds its comma-separated scores and
    /// isReady its ping counter.
    /// </summary>
    void BattleScoreChanged(object sender, ChildChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        Debug.Log(string.Format("BattleScoreChanged:{0}", args.Snapshot));
        if (args.Snapshot.Key.Equals("current"))
        {
            // Scores are ignored until the rival's ping has marked the match live.
            if (!DataClass.Instance.gameData.isVSReady) return;

            float rivalScore = 0;
            string scoreText = args.Snapshot.Value.ToString();
            string[] values = scoreText.Split(',');
            // Nothing new when the list has no more entries than were already applied.
            if (scoreCount >= values.Length) return;

            if (DataClass.Instance != null)
            {
                switch (DataClass.Instance.gameData.selectedGameMode)
                {
                    case DCGameMode.AirGun:
                        DCUtility.soundPopVolume("airgunShot", UnityEngine.Random.Range(0.5f, 0.7f));
                        break;
                    case DCGameMode.ShotGun:
                        DCUtility.soundPopVolume("skeetShot", UnityEngine.Random.Range(0.5f, 0.7f));
                        break;
                    case DCGameMode.AirPistol:
                        DCUtility.soundPopVolume("airgunShot", UnityEngine.Random.Range(0.5f, 0.7f));
                        break;
                }
            }

            //이 안에 정보만 참조해나가면 순차적 데이터 동기화 가능
            if (scoreCount + 1 == values.Length)
            {
                if (TryParseScore(values[scoreCount], out rivalScore))
                    DataClass.Instance.gameData.SetRivalScore(rivalScore, 1);
            }
            else
            {
                // Applies every entry from scoreCount on. Example: scoreCount 2 and
                // "9.5,10.2,8.7,9.9" give four values, so entries 2 and 3 (8.7 and 9.9) are
                // applied and scoreCount becomes 4.
                for (int i = scoreCount; i < values.Length; i++)
                {
                    if (TryParseScore(values[i], out rivalScore))
                        DataClass.Instance.gameData.SetRivalScore(rivalScore, 1);
                }
            }
            scoreCount = values.Length;
            // Any new rival shot resets the 14-second silence timer used in Update.
            shootingTime = 0;
        }

        if (args.Snapshot.Key.Equals("isReady"))
        {
            int rivalPingNumber;
            // Any ping of at least 1 marks the match live and resets the 5-second timer that
            // Update checks.
            if (args.Snapshot.Value != null && int.TryParse(args.Snapshot.Value.ToString(), out rivalPingNumber) && rivalPingNumber >= 1)
            {
                DataClass.Instance.gameData.isVSReady = true;
                pingReceiveTime = 0;
            }
        }
    }

    /// <summary>
    /// Parses one score with '.' as the decimal point, matching GetScoreListToString, and rejects
    /// NaN and infinities; "8.5" gives 8.5, and "abc" or "NaN" give false.
    /// </summary>
    private static bool TryParseScore(string text, out float score)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out score) && !float.IsNaN(score) && !float.IsInfinity(score);
    }

    /// <summary>
    /// Loads the rival found during matchmaking.
    /// </summary>
    public void LoadUserData(Action<bool> callback = null)
    {
        LoadUserData(vsPlayerID, callback);
    }

    /// <summary>
    /// Reads /user/&lt;id&gt; into gameData.vsPlayerData; its network check covers only
    /// reachability and the "chinaSimple" language, without the platform checks of CheckNetwork.
    /// </summary>
    public void LoadUserData(string userID, Action<bool> callback = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            if (callback != null) callback(false);
            return;
        }

        if (string.IsNullOrEmpty(userID))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        // Same node that SaveUserData writes.
        var userReference = FirebaseDatabase.DefaultInstance.RootReference.Child("user").Child(userID);
        userReference.GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                // A removed profile reads as null and is answered as a failure.
                if (task.IsCompleted && !task.IsFaulted && task.Result.Value != null)
                {
                    GameData gd = DataClass.Instance.gameData;
                    DataSnapshot data = task.Result;
                    Dictionary<string, System.Object> userData = data.Value as Dictionary<string, System.Object>;

                    // Field names match the keys written by UserInfo.ToDictionary.
                    gd.vsPlayerData = new CharacterData(userID, (string)userData["userName"], 
                        (string)userData["avatarURL"], (string)userData["flagCode"], (string)userData["equippedItemList"]);

                    if (callback != null) callback(true);
                }
                else
                {
                    if (callback != null) callback(false);
                }
            }
        });
    }

    /// <summary>
    /// Deletes the room at roomName by writing null to it, after dropping the BID listener.
    /// </summary>
    public void RemoveRoom(Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }


        if (string.IsNullOrEmpty(roomName))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        RoomListenerRemove();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // In a multi-path update, a null value deletes the node at that path.
        childUpdates[roomName] = null;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Deletes this player's profile at /user/&lt;id&gt;; the room listener is dropped as well.
    /// </summary>
    public void RemoveUserData(Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }


        if (string.IsNullOrEmpty(DataClass.Instance.gameData.playerData.id))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        RoomListenerRemove();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates["/user/" + DataClass.Instance.gameData.playerData.id] = null;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Deletes the battle node for roomName; roomName itself is left as it is and is cleared by the
    /// callers on success.
    /// </summary>
    public void RemoveBattle(Action<bool> callback = null)
    {
        if (!CheckNetwork())
        {
            if (callback != null) callback(false);
            return;
        }


        // An empty room name would make the path the battle root and delete every battle.
        if (string.IsNullOrEmpty(DataClass.Instance.gameData.playerData.id) || string.IsNullOrEmpty(roomName))
        {
            if (callback != null) callback(false);
            return;
        }

        coroutineData = DelayBooleanData(callback);
        StartCoroutine(coroutineData);

        // Room listener is dropped here too, so a battle teardown also stops watching for joiners.
        RoomListenerRemove();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates["/battle/" + roomName] = null;

        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(childUpdates).ContinueWithOnMainThread(updateTask =>
        {
            if (coroutineData != null)
            {
                StopCoroutine(coroutineData);
                bool bValue = false;
                if (updateTask.IsCompleted && !updateTask.IsFaulted) bValue = true;

                if (callback != null) callback(bValue);
            }
        });
    }

    /// <summary>
    /// Joins item ids with commas, with none after the last; an empty list gives an empty string,
    /// and ["a","b","c"] gives "a,b,c".
    /// </summary>
    string GetEquipListToString(List<string> list)
    {
        string result = string.Empty;

        if (list.Count == 1)
        {
            result += list[0];
        }
        else if (list.Count > 1)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                result += list[i] + ",";
            }
            result += list[list.Count - 1];
        }

        return result;
    }

    /// <summary>
    /// Same join for scores, written with the invariant culture so the decimal mark is always '.'
    /// and never a ',' that would clash with the separator.
    /// </summary>
    string GetScoreListToString(List<float> list)
    {
        string result = string.Empty;

        if (list.Count == 1)
        {
            result += list[0].ToString(CultureInfo.InvariantCulture);
        }
        else if (list.Count > 1)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                result += list[i].ToString(CultureInfo.InvariantCulture) + ",";
            }
            result += list[list.Count - 1].ToString(CultureInfo.InvariantCulture);
        }

        return result;
    }
}

/// <summary>
/// Shape of a room node; the keys are the ones CheckRoom, JoinRoom and HandleVisitRoomChanged read
/// or change.
/// </summary>
public class RoomInfo
{
    public bool isFull; //false - 한명 true - 두명
    /// <summary>
    /// Room creator's id.
    /// </summary>
    public string AID;
    /// <summary>
    /// Joiner's id; empty until a second player joins.
    /// </summary>
    public string BID;

    public RoomInfo(bool full, string AID, string BID)
    {
        this.isFull = full;
        this.AID = AID;
        this.BID = BID;
    }

    public Dictionary<string, System.Object> ToDictionary()
    {
        Dictionary<string, System.Object> result = new Dictionary<string, System.Object>();

        result["isFull"] = isFull;
        result["AID"] = AID;
        result["BID"] = BID;

        return result;
    }
}

/// <summary>
/// Profile written by SaveUserData and read back by LoadUserData under the same four keys.
/// </summary>
public class UserInfo
{
    public string userName;
    public string avatarURL;
    public string equippedItemList;
    public string flagCode;

    public UserInfo(string name, string url, string equip, string flagCode)
    {
        this.userName = name;
        this.avatarURL = url;
        this.equippedItemList = equip;
        this.flagCode = flagCode;
    }
    public Dictionary<string, System.Object> ToDictionary()
    {
        Dictionary<string, System.Object> result = new Dictionary<string, System.Object>();

        result["userName"] = userName;
        result["avatarURL"] = avatarURL;
        result["equippedItemList"] = equippedItemList;
        result["flagCode"] = flagCode;


        return result;
    }
}

/// <summary>
/// Initial battle node written by CreateBattle: both the A and B subtrees start with an empty score
/// list and isReady 0.
/// </summary>
public class BattleInfo
{
    public VSInfo teamA;
    public VSInfo teamB;
    public BattleInfo()
    {
        teamA = new VSInfo(string.Empty, 0);
        teamB = new VSInfo(string.Empty, 0);
    }

    public Dictionary<string, System.Object> ToDictionary()
    {
        Dictionary<string, System.Object> result = new Dictionary<string, System.Object>();

        result["A"] = teamA.ToDictionary();
        result["B"] = teamA.ToDictionary();

        return result;
    }
}

/// <summary>
/// One team's battle subtree, with the two children that BattleScoreChanged watches.
/// </summary>
public class VSInfo
{
    /// <summary>
    /// The team's scores so far, comma-separated, from GetScoreListToString.
    /// </summary>
    public string current;
    /// <summary>
    /// The team's latest ping number: 0 before BattleReady, then 1 and rising with each ping.
    /// </summary>
    public int isReady;
    public VSInfo(string current, int ready)
    {
        this.current = current;
        this.isReady = ready;
    }

    public Dictionary<string, System.Object> ToDictionary()
    {
        Dictionary<string, System.Object> result = new Dictionary<string, System.Object>();

        result["current"] = current;
        result["isReady"] = isReady;

        return result;
    }
}
