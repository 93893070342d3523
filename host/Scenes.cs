/*
 * Builds each registered scene in code: the start scene's managers, configuration and title, the
 * menu scene, and one game scene per style. The helpers O, Add, UI, Many and Tab create objects.
 * Every parentless object goes into roots, so Find can still reach inactive ones later. Add and UI
 * run Fill after the caller's setter, so each public reference the setter left null becomes a
 * child object. Asset builds a prefab once and registers it, so later Resources.Load calls return
 * it. PlayMaker FSMs are put together from named states and "from EVENT to" transitions. Common
 * builds what the menu and game scenes share and returns the "Panels" object that each builder
 * then fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;

// The scenes the code loads, built in code: just the objects, components and values the code looks
// up or binds. Art is blank. Configuration values are plain and few, and written here.
public static class Scenes
{
    /// <summary>
    /// The scene LoadSceneUI loads from the title, and the one the game scenes' "title" state and
    /// the menu's "reload" state load again.
    /// </summary>
    public const string MenuScene = "main";

    /// <summary>
    /// Every object O made without a parent, in creation order; Find searches these, inactive
    /// children included, once GameObject.Find fails.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Field names Fill always leaves null: no child object is made for them, even when unset.
    /// </summary>
    static readonly HashSet<string> optional = new HashSet<string> { "effectObject", "endEffectbject", "effectLable", "autoText", "anim", "targetTrackingObj", "fullGaugeBack", "upEffectPrefab",
        "camControlPrefab", "playablePrefab", "playablePrefab2", "showcasePrefab" };

    /// <summary>
    /// Program.Boot calls RegisterAll on every run, so this flag keeps each scene name from being
    /// registered twice in one process.
    /// </summary>
    static bool registered;

    // Registers the scenes once a process; build index = this order (0 = the start scene).
    public static void RegisterAll()
    {
        if (registered) return;
        registered = true;
        EngineHost.RegisterScene("start", BuildStart);
        EngineHost.RegisterScene(MenuScene, BuildMenu);
        // The foreach variable is a new one per pass, so each lambda builds its own scene, e.g.
        // "bonus" calls BuildGame("bonus").
        foreach (string s in new[] { "airgun", "shotgun", "airpistol", "bonus" }) EngineHost.RegisterScene(s, () => BuildGame(s));
    }

    // An object by name (or path): an active one first, else any object of the loaded scenes.
    public static GameObject Find(string name)
    {
        // GameObject.Find returns only active objects, so anything built inactive (most panels) is
        // found by the roots search below.
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        // Roots whose objects were destroyed compare equal to null under Unity's ==, so they are
        // dropped before searching.
        roots.RemoveAll(r => r == null);
        // The fallback matches the exact object name only, not a slash path, and returns the first
        // hit walking roots in creation order, each depth first.
        return roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Where(t => t.name == name).Select(t => t.gameObject).FirstOrDefault();
    }

    // ---------- building blocks ----------

    static GameObject O(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent == null) roots.Add(go);
        else
        {
            // A child of a UI object gets a RectTransform in place of its Transform before
            // parenting, so whole panel trees stay rect-based.
            if (parent.transform is RectTransform) go.AddComponent<RectTransform>();
            // With worldPositionStays false the child keeps its local zero position, scale and
            // rotation under the parent.
            go.transform.SetParent(parent.transform, false);
        }
        if (tag != null) go.tag = tag;
        // Deactivated only after tagging and parenting, so the object is created, then switched
        // off where it sits.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        // Reuses a component already on the object, e.g. the RectTransform that O added when
        // Many<RectTransform> asks for one.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        // The setter runs before Fill, so only references it leaves null get children. In Unity,
        // AddComponent on an active object runs Awake and OnEnable before returning, so values set
        // here reach Start but not Awake.
        if (set != null) set(c);
        Fill(c);
        return c;
    }

    // A child holding T: set gives the values the code reads, then the references left unset are filled.
    static T UI<T>(string name, GameObject parent, Action<T> set = null, bool active = true) where T : Component
    {
        // UI objects created inactive (active false) do not run their components' Awake until
        // something activates them.
        return Add(O(name, parent, active), set);
    }

    static Text Label(string name, GameObject parent, string key)
    {
        // The text starts as the key itself, and the same key goes to the DCLocalizeOnAppStart
        // beside it.
        Text t = O(name, parent).AddComponent<Text>();
        t.text = key;
        t.gameObject.AddComponent<DCLocalizeOnAppStart>().key = key;
        return t;
    }

    static T[] Many<T>(string name, GameObject parent, int n) where T : Component
    {
        GameObject holder = O(name, parent);
        // The holder carries the name itself, and its children take the name plus an index, e.g.
        // Many<Text>("score", a, 2) makes score/score0 and score/score1, each passed through Add
        // and so through Fill.
        return Enumerable.Range(0, n).Select(i => Add<T>(O(name + i, holder))).ToArray();
    }

    static GameObject[] Objs(string name, GameObject parent, int n)
    {
        // Only the objects are returned; each still carries the Image that Many added.
        return Many<Image>(name, parent, n).Select(i => i.gameObject).ToArray();
    }

    // Unset public references become child objects: widgets get a child, tab groups get tabs.
    static void Fill(Component c, int depth = 0)
    {
        // Only public instance fields are looked at; private and [SerializeField] references are
        // never filled.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skips fields marked NonSerialized, names in optional, and fields declared by types
            // in GameObject's own assembly, so inherited engine fields are left alone.
            if (f.IsNotSerialized || optional.Contains(f.Name) || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            object cur = f.GetValue(c);
            // A set reference is kept, but one pointing at a destroyed Unity object counts as
            // unset and is replaced.
            if (cur != null && !(cur is UnityEngine.Object o && o == null)) continue;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(c, O(f.Name, c.gameObject));
            else if (typeof(Transform).IsAssignableFrom(t) || depth < 2 && (t.Namespace == "UnityEngine.UI" || t == typeof(Animator) || Widget(t)))
            {
                GameObject g = O(f.Name, c.gameObject);
                // A new object already has a Transform (or a RectTransform from O), so a
                // Transform-typed field reuses it instead of adding a second one.
                Component k = g.GetComponent(t) ?? g.AddComponent(t);
                // Tab widgets made here get four plain children, tab0 to tab3, before their own
                // fields are filled.
                if (t == typeof(DCTab) || t == typeof(DCTabSelect)) for (int i = 0; i < 4; i++) O("tab" + i, g);
                Fill(k, depth + 1);
                f.SetValue(c, k);
            }
        }
    }

    static bool Widget(Type t)
    {
        // Game widget types that Fill builds as nested children while depth allows, besides the
        // UnityEngine.UI types and Animator.
        return t == typeof(DCTab) || t == typeof(DCTabSelect) || t == typeof(DCSelect) || t == typeof(DCCostControl)
            || t == typeof(DCNumberCounting) || t == typeof(CircleGauge);
    }

    static DCTab Tab(string name, GameObject parent, params string[] tabs)
    {
        // Children are made in the order given, so GetChild(0) is the first name. AddComponent is
        // used directly, so the DCTab's own references are not filled.
        DCTab t = O(name, parent).AddComponent<DCTab>();
        foreach (string s in tabs) O(s, t.gameObject);
        return t;
    }

    // A prefab asset, built once a process and kept as what Resources.Load(path) returns.
    static GameObject Asset(string path, Action<GameObject> build = null, bool rect = false)
    {
        // A path already registered returns its existing object without running build, so a second
        // Boot or scene load reuses the first prefab.
        GameObject a = Resources.Load<GameObject>(path);
        if (a != null) return a;
        // The prefab is named after the last path part: "item/shotgun-00-barrel" gives
        // "shotgun-00-barrel", and for a path with no '/' LastIndexOf is -1, so the whole path is
        // used.
        a = EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1));
        // Added before build runs, so every child that build makes through O also gets a
        // RectTransform.
        if (rect) a.AddComponent<RectTransform>();
        if (build != null) build(a);
        // Registered only after build finishes, so a nested Asset call made inside build sees this
        // path as not yet loaded.
        EngineHost.RegisterResource(path, a);
        return a;
    }

    static Sprite Art(string name)
    {
        // Each call makes a new 4×4 texture and sprite; equal names do not share one sprite.
        Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        s.name = name;
        return s;
    }

    static DCCost Cost(DCCostType type, int amount) { return new DCCost(type, amount); }

    // An FSM whose states (the first is the start state) call methods of its own object on entering
    // ("state:Method,Method"), with transitions "state EVENT next".
    static PlayMakerFSM Fsm(GameObject go, string[] states, params string[] transitions)
    {
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        foreach (string s in states)
        {
            string[] p = s.Split(':');
            // "move:TargetSetMode,TargetMove" makes state "move" whose entering sends
            // TargetSetMode and then TargetMove to every component on the owner, in that order. A
            // state with no colon has no actions.
            fsm.Fsm.AddState(p[0], p.Length < 2 ? new FsmStateAction[0] : new FsmStateAction[] { new Call(o => { foreach (string m in p[1].Split(',')) o.SendMessage(m); }) });
        }
        Transitions(fsm, transitions);
        return fsm;
    }

    /// <summary>
    /// The three shooting modes, without Bonus: they give the seasons, the season resources and the
    /// title buttons.
    /// </summary>
    static readonly DCGameMode[] Modes = { DCGameMode.AirGun, DCGameMode.ShotGun, DCGameMode.AirPistol };
    /// <summary>
    /// E.g. AirGun and 1 give "airgun-1", the name shared by the SeasonStatic object, its showcase
    /// sprite entry and its resource path "season/airgun-1".
    /// </summary>
    static string SeasonName(DCGameMode mode, int i) { return mode.ToString().ToLower() + "-" + i; }

    // An FSM state action: does on entering what the scene's graph does, given the FSM's own object
    // (an instantiated copy's is the copy).
    class Call : FsmStateAction
    {
        readonly Action<GameObject> action, exit;
        public Call(Action<GameObject> action, Action<GameObject> exit = null) { this.action = action; this.exit = exit; }
        /// <summary>
        /// Finish right after the action ends the state's actions, so a transition on FINISHED
        /// (such as "init FINISHED dayCheck") follows as soon as the action has run.
        /// </summary>
        public override void OnEnter() { action(Owner); Finish(); }
        /// <summary>
        /// The exit action runs when the FSM leaves the state; the pause panel uses it to put the
        /// time scale back.
        /// </summary>
        public override void OnExit() { if (exit != null) exit(Owner); }
    }

    // The device back key, as a scene's graph reads it every frame.
    class OnBack : FsmStateAction
    {
        readonly Action action;
        public OnBack(Action action) { this.action = action; }
        /// <summary>
        /// Checked each frame while the state is active; GetKeyDown holds only on the frame the key
        /// goes down, so one press runs the action once.
        /// </summary>
        public override void OnUpdate() { if (Input.GetKeyDown(KeyCode.Escape)) action(); }
    }

    // A branch on a DataClass bool method: event TRUE or FALSE (every frame: TRUE once it holds).
    static PMDataClassBoolTest Test(string method, bool everyFrame = false)
    {
        // The parameter list is empty, so only DataClass methods taking no arguments can be tested
        // this way.
        return new PMDataClassBoolTest { methodName = method, parameters = new FsmVar[0], everyFrame = everyFrame, trueEvent = new FsmEvent("TRUE"), falseEvent = everyFrame ? null : new FsmEvent("FALSE") };
    }

    static void Transitions(PlayMakerFSM fsm, params string[] transitions)
    {
        // Each string splits on single spaces into from, event and to, e.g. "dayCheck TRUE gift";
        // a name with a space in it would misalign the three parts.
        foreach (string t in transitions) { string[] p = t.Split(' '); fsm.Fsm.AddTransition(p[0], p[1], p[2]); }
    }

    // ---------- scene 0: managers, configuration, title ----------

    static void BuildStart()
    {
        GameObject root = O("Managers");
        root.AddComponent<StartFlag>();
        // Managers stay on one parentless root, each manager on its own child, created in the
        // order below.
        root.AddComponent<DCPersist>();
        Add<SettingData>(O("SettingData", root));
        Add<DataClass>(O("DataClass", root));
        Add<AppData>(O("AppData", root), SetAppData);
        // The prefab list comes from Prefabs(), so these assets exist before the provider is set
        // up.
        Add<PrefabProvider>(O("PrefabProvider", root), p => p.prefabObject = Prefabs());
        Add<SpriteProvider>(O("SpriteProvider", root), p => p.preparedSprite =
            new[] { "bucks", "coin", "star-big", "icon-unlock", "sample-icon1", "license-00", "license-01", "license-02" }.Select(Art).ToArray());
        // Season showcase sprites, loaded by name (DlgUnlockSeason).
        Add<DCResourceProvider>(O("DCResourceProvider", root), p =>
        {
            p.isPrimary = true;
            // Six entries, two seasons per mode, e.g. name "shotgun-0" with path
            // "season/shotgun-0".
            p.resourcesList = Modes.SelectMany(m => new[] { SeasonName(m, 0), SeasonName(m, 1) }).Select(n => new DCResourceProvider.ResourceEntity
                { name = n, path = "season/" + n, type = DCResourceProvider.ResourceType.Sprite }).ToList();
            // A sprite is registered only if none is loadable yet at that path, so later boots
            // keep the first ones.
            foreach (var e in p.resourcesList) if (Resources.Load<Sprite>(e.path) == null) EngineHost.RegisterResource(e.path, Art(e.name));
        });
        Add<AudioProvider>(O("AudioProvider", root), p => p.audioList =
            new[] { "click", "pop", "pop_yes", "pop_no", "buy", "clap", "ready", "win", "win2", "lose", "failed", "skeetShot", "airgunShot" }
                .Select(n => new DCAudioData { name = n, clip = AudioClip.Create(n, 441, 1, 44100, false) }).ToList());
        // The audio prefab carries an AudioSource and the pool spawner; its path has no '/', so
        // the prefab is named "audioPrefab".
        Asset("audioPrefab", a => { a.AddComponent<AudioSource>(); a.AddComponent<DCAudioControlPoolSpawner>(); });
        Add<GameServiceManager>(O("GameServiceManager", root));
        Add<FirebaseDBManager>(O("FirebaseDBManager", root));
        Add<NTPTime>(O("NTPTime", root));
        // Six empty price slots, as many as the six InappCost texts in the credit shop.
        Add<PurchaseHandler>(O("PurchaseHandler", root), p => p.price = new string[6]);
        Add<AdmobHandler>(O("AdmobHandler", root));
        Add<UnityAdsHandler>(O("UnityAdsHandler", root), u => u.android_game_id = "1000000");
        Add<TapjoyHandler>(O("TapjoyHandler", root));

        GameObject toast = O("Toaster", root);
        // The Managers root has a plain Transform, so the toaster gets its RectTransform here, and
        // the children below are then made with RectTransforms by O.
        toast.AddComponent<RectTransform>();
        Add<ToasterMessage>(toast, t =>
        {
            // The message starts inactive. All three references are set here, so Fill does not
            // replace them.
            t.messageObj = O("message", toast, false);
            t.messageText = O("text", t.messageObj).AddComponent<Text>();
            t.iconImage = O("icon", t.messageObj).AddComponent<Image>();
        });

        GameObject seasons = O("SeasonStatic", root);
        foreach (DCGameMode mode in Modes)
        {
            // Add runs the setter at once, so the loop's current mode and i are the ones stored;
            // two seasons per mode, named e.g. "airgun-0".
            for (int i = 0; i < 2; i++) Add<SeasonStatic>(O(SeasonName(mode, i), seasons), s => SetSeason(s, mode, i));
        }

        GameObject items = O("ItemStatic", root);
        foreach (DCItemType type in Enum.GetValues(typeof(DCItemType)))
        {
            // One item per DCItemType value, its id the lowercased name plus "-00", e.g. Shotgun
            // gives "shotgun-00".
            string id = type.ToString().ToLower() + "-00";
            Add<ItemStatic>(O(id, items), it =>
            {
                it.itemType = type;
                it.itemOption = new ItemOption { optionType = ItemOptionOf(type), optionValue = 0.1f };
                // The shotgun character loads the equipped gun's body and barrel.
                if (type != DCItemType.Shotgun) return;
                // The assignment's value is the path itself, so the field and the registered asset
                // both get "item/shotgun-00".
                Asset(it.playablePrefabPath = "item/" + id);
                // The barrel prefab gets a "firePoint" child.
                Asset(it.playablePrefab2Path = "item/" + id + "-barrel", a => O("firePoint", a));
            });
        }

        GameObject boosts = O("BoostStatic", root);
        // The object names "zoom" and "slow" are the boost ids that the menu and in-game boost UIs
        // use.
        Add<BoostStatic>(O("zoom", boosts), b => SetBoost(b, "boostZoom"));
        Add<BoostStatic>(O("slow", boosts), b => SetBoost(b, "boostSlow"));

        GameObject options = O("ItemOptionStatic", root);
        foreach (ItemOption.OptionType type in Enum.GetValues(typeof(ItemOption.OptionType)))
            Add<ItemOptionStatic>(O(type.ToString(), options), o => { o.optionType = type; o.descString = type.ToString(); });

        // Title screen
        GameObject canvas = Canvas();
        O("title", canvas).AddComponent<Text>().text = "Shooting Range";
        GameObject loader = O("LoadSceneUI", canvas);
        Add<LoadSceneUI>(loader, l =>
        {
            l.sceneName = MenuScene;
            // Tab makes startBtn as child 0 and loading as child 1, which the two Label calls
            // below pick by index.
            l.interect = Tab("interect", loader, "startBtn", "loading");
            Label("text", l.interect.transform.GetChild(0).gameObject, "start");
            Label("text", l.interect.transform.GetChild(1).gameObject, "loading");
        });
        // BackToQuit sits on the loader itself, beside LoadSceneUI.
        loader.AddComponent<BackToQuit>();
    }

    static ItemOption.OptionType ItemOptionOf(DCItemType type)
    {
        // E.g. Glove gives Stability; every type not listed gives None.
        switch (type)
        {
            case DCItemType.Airgun: return ItemOption.OptionType.TimeScale;
            case DCItemType.Airpistol: return ItemOption.OptionType.TimeScale2;
            case DCItemType.Shotgun: return ItemOption.OptionType.barrelScale;
            case DCItemType.Scope: return ItemOption.OptionType.Zoom;
            case DCItemType.Glove: return ItemOption.OptionType.Stability;
            default: return ItemOption.OptionType.None;
        }
    }

    static void SetAppData(AppData a)
    {
        // Only char1stAirgun gets the scope camera; both shotgun characters get the shotgun
        // outfit, and they share one gunFireFx and one popOutBullet asset, because Asset builds
        // each path once.
        a.charAirgun = Character("charAirgun", false, false);
        a.char1stAirgun = Character("char1stAirgun", false, true);
        a.charShotgun = Character("charShotgun", true, false);
        a.char1stShotgun = Character("char1stShotgun", true, false);
        a.charAirpistol = Character("charAirpistol", false, false);
        a.char1stAirpistol = Character("char1stAirpistol", false, false);
        a.targetAirgun = PaperTarget();
        a.matchRewardCost = new[] { Cost(DCCostType.coin, 50), Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 500) };
        a.randomBattleMatchReward = Cost(DCCostType.coin, 100);
        a.randomBattleCost = Cost(DCCostType.coin, 50);
        // Four entries, one for each rival slot index 0 to 3 built in BuildMenu; the first costs
        // nothing.
        a.vsRewardUnlockCost = new[] { Cost(DCCostType.free, 0), Cost(DCCostType.bucks, 10), Cost(DCCostType.bucks, 20), Cost(DCCostType.bucks, 30) };
        a.medalScore = new[] { 1, 2, 3 };
    }

    static void SetSeason(SeasonStatic s, DCGameMode mode, int season)
    {
        // Shotgun scores run lower than the other modes; each later season adds 2 to both ends.
        // E.g. airgun season 1 gives a curve from 50 at 0 to 58 at 99, and shotgun season 0 from
        // 12 to 20.
        int low = mode == DCGameMode.ShotGun ? 12 : 48, high = mode == DCGameMode.ShotGun ? 20 : 56;
        s.gameMode = mode;
        // The object's own name (e.g. "airpistol-1") matches a DCResourceProvider sprite entry.
        s.showcaseSpriteName = s.name;
        s.targetScoreCurve = new AnimationCurve(new Keyframe(0, low + season * 2), new Keyframe(99, high + season * 2));
        // Ten star limits, each 6.
        s.finalStarLimit = Enumerable.Repeat(6, 10).ToArray();
        s.finalRankReward = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 300) };
        s.firstGoldReward = Cost(DCCostType.bucks, 10);
        s.clearReward = Cost(DCCostType.coin, 50);
        // Season 0 of each mode is free; season 1 costs 1000 coins.
        s.unlockCost = season == 0 ? Cost(DCCostType.free, 0) : Cost(DCCostType.coin, 1000);
    }

    static void SetBoost(BoostStatic b, string desc)
    {
        b.boostIcon = Art(desc);
        b.boostDescString = desc;
        b.isPercentage = true;
        // Two levels: 20 and 40 percent, costing 100 and 200 coins, as many as the two upgrade
        // marks per BoostUI.
        b.boostValue = new[] { 20, 40 };
        b.boostCost = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200) };
    }

    // Character: an Animator; the shotgun one dresses its gun; the first-person rifle carries the scope camera.
    static GameObject Character(string name, bool shotgun, bool scope)
    {
        return Asset(name, a =>
        {
            Animator anim = a.AddComponent<Animator>();
            if (shotgun)
            {
                ShotgunCharOutfit o = a.AddComponent<ShotgunCharOutfit>();
                o.anim = anim;
                o.gunBodyPoint = O("gunBody", a).transform;
                o.gunBarrelPoint = O("gunBarrel", a).transform;
                o.gunFireFxPrefab = Asset("gunFireFx");
                o.popOutBulletPrefab = Asset("popOutBullet");
            }
            else a.AddComponent<CharOutfit>().anim = anim;
            // A narrow 10-degree view; the game scene's init takes this camera as scopeCam when
            // the first-person character has one, else the main camera.
            if (scope) O("scopeCam", a).AddComponent<Camera>().fieldOfView = 10f;
        });
    }

    // Paper target: rings (TargetScore) on a collider tagged "target", 1.6 above its point.
    static GameObject PaperTarget()
    {
        return Asset("targetAirgun", a =>
        {
            TargetAirControl t = a.AddComponent<TargetAirControl>();
            // A cycle: waitForStart, START to move, SHOT to end, NEXT to return, END back to
            // waitForStart; entering each state sends the named methods to the target's
            // components.
            t.fsm = Fsm(a, new[] { "waitForStart:TargetInit", "move:TargetSetMode,TargetMove", "end:TargetEnd", "return:TargetReturn" },
                "waitForStart START move", "move SHOT end", "end NEXT return", "return END waitForStart");
            // A flat curve: the value is 1 at both ends.
            t.easeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
            t.xMoveAnchor = O("xMove", a).transform;
            t.yMoveAnchor = O("yMove", t.xMoveAnchor.gameObject).transform;
            // The y offset comes from the component's own yStandardPos as it stands after
            // AddComponent.
            t.yMoveAnchor.localPosition = new Vector3(0, t.yStandardPos, 0);
            GameObject face = O("face", t.yMoveAnchor.gameObject, tag: "target");
            t.scaleAnchor = face.transform;
            face.AddComponent<TargetScore>();
            // A thin 1.5 × 1.5 face for hits.
            face.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 0.01f);
            GameObject hl = O("highlight", face);
            CircleHighlight h = hl.AddComponent<CircleHighlight>();
            // Ten ring sizes, growing by 0.15 in x and 0.1 in y per ring: ring 1 is (0.15, 0.1),
            // ring 10 is (1.5, 1.0).
            h.circleScale = Enumerable.Range(1, 10).Select(i => new Vector2(i * 0.15f, i * 0.1f)).ToArray();
            h.outterBone = O("outter", hl).transform;
            h.innerBone = O("inner", hl).transform;
            h.blinkCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            MeshRenderer r = hl.AddComponent<MeshRenderer>();
            r.sharedMaterial = new Material((Shader)null);
            h.render = r;
            t.highlightTarget = h;
        });
    }

    static GameObject[] Prefabs()
    {
        // Nine UI prefabs, each built with a RectTransform. In rankList, Fill on each RankSlotUI
        // has already made slotBG a child object, so the Image can be added to it.
        return new[]
        {
            Asset("dlg", a => Add<Dialogue>(a), true),
            Asset("dlgCost", a => Add<DialogueCost>(a), true),
            Asset("dlgBoost", a => Add<DialogueBoost>(a), true),
            Asset("pointPop", a => Add<PointPopUI>(a, p => { p.scoreText = Many<Text>("score", a, 1); p.localPos = new[] { Vector3.zero }; }), true),
            Asset("bonusHitMessage", a => Add<BonusHitMessageUI>(a, b => b.markTab = new[] { Tab("mark", a, "hit", "miss") }), true),
            Asset("randomBattleInfo", a => Add<RandomBattleInfoUI>(a), true),
            Asset("dlgUnlockSeason", a => Add<DlgUnlockSeason>(a), true),
            Asset("rankList", a => Add<RankListUI>(a, r => { r.rankSlot = Many<RankSlotUI>("slot", a, 6); foreach (RankSlotUI s in r.rankSlot) s.slotBG.AddComponent<Image>(); }), true),
            Asset("bonusReward", a => Add<BonusRewardDisplay>(a), true),
        };
    }

    // ---------- shared by the menu and the game scenes ----------

    static GameObject Canvas()
    {
        // Tagged UICamera; TouchHandler in the game scenes finds it by this tag.
        GameObject cam = O("UICamera", tag: "UICamera");
        cam.AddComponent<Camera>();
        // A world-space canvas 10 m in front of the field cameras, sized to their view, so a UI
        // point lies on the line of sight through it.
        GameObject canvas = O("UICanvas", tag: "UICanvas");
        RectTransform rt = canvas.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(1280, 720);
        rt.position = new Vector3(0, 1.6f, 10f);
        // 10·tan 30° / 360 ≈ 0.01604, so the 720-unit height is ≈11.55 m, the height a 60-degree
        // vertical view covers at 10 m, and the width is ≈20.53 m.
        rt.localScale = Vector3.one * (10f * Mathf.Tan(30f * Mathf.Deg2Rad) / 360f);
        // Same eye height and line as the canvas centre, which sits 10 m straight ahead.
        cam.transform.position = new Vector3(0, 1.6f, 0);
        canvas.AddComponent<Canvas>();
        // The game scene's result states place their instances under "UIAnchor".
        O("UIAnchor", canvas, tag: "UIAnchor");
        O("UIAnchorOver", canvas, tag: "UIAnchorOver");
        return canvas;
    }

    // GameControl with its FSM, and the provider that registers the panels under "Panels".
    static GameObject Common(bool menu)
    {
        // Each scene that Common builds gets a JumpTo0Scene object.
        O("JumpTo0Scene").AddComponent<JumpTo0Scene>();
        GameObject canvas = Canvas();
        GameObject gc = O("GameControl");
        PlayMakerFSM fsm = gc.AddComponent<PlayMakerFSM>();
        if (menu)
        {
            // Entering init calls DataInit and then finishes, so FINISHED moves on to dayCheck at
            // once.
            fsm.Fsm.AddState("init", new Call(_ => DataClass.Instance.DataInit()));
            // A new attendance day opens the daily gift before the title.
            fsm.Fsm.AddState("dayCheck", Test("CheckDayPass"));
            // Starts the inactive "attendanceGift" panel of the menu by name; the Call finishes
            // right away, so the FSM goes on to title without waiting for the gift.
            fsm.Fsm.AddState("gift", new Call(_ => GameObjectProvider.Instance.StartupObject("attendanceGift")));
            Transitions(fsm, "init FINISHED dayCheck", "dayCheck TRUE gift", "dayCheck FALSE title", "gift FINISHED title");
        }
        foreach (string s in new[] { "airgun", "shotgun", "airpistol", "vs", "shop" }) fsm.Fsm.AddState(s);
        string[] events = { "BACK", "title", "AIRGUN", "airgun", "SHOTGUN", "shotgun", "AIRPISTOL", "airpistol",
            "BACK_AIRGUN", "airgun", "BACK_SHOTGUN", "shotgun", "BACK_AIRPISTOL", "airpistol", "VS", "vs", "RANDOM_BATTLE", "vs", "SHOP", "shop",
            "START_AIRGUN", "game", "START_SHOTGUN", "game", "START_AIRPISTOL", "game" };
        // Pairs of event and target state, usable from any state: e.g. BACK_SHOTGUN goes to
        // "shotgun", and all three START events go to "game".
        for (int i = 0; i < events.Length; i += 2) fsm.Fsm.AddGlobalTransition(events[i], events[i + 1]);
        if (menu)
        {
            // A start loads the game scene that a mode button set (a bonus stage's is "bonus"; a random
            // battle's, its mode's); after a cloud load the menu is built again from the loaded profile.
            FsmString scene = new FsmString { Name = "scene", Value = "" };
            // Set by each title button's PMButtonToStringVar (object "GameControl", variable
            // "scene") to its mode's name.
            fsm.FsmVariables.Add(scene);
            fsm.Fsm.AddState("game", new Call(_ =>
            {
                GameData gd = DataClass.Instance.gameData;
                // Stage type 1 in a single game loads "bonus"; a random battle or an empty
                // variable loads the selected mode in lower case (ShotGun gives "shotgun", a
                // registered scene name); else the button's value. E.g. a random battle on ShotGun
                // loads "shotgun" whatever the variable says.
                Application.LoadLevelAsync(DataClass.Instance.GetStageType() == 1 && gd.gameType == GameData.GameType.singleGame ? "bonus"
                    : gd.isRandomBattleMode || scene.Value == "" ? gd.selectedGameMode.ToString().ToLower() : scene.Value);
            }));
            fsm.Fsm.AddState("title");
            fsm.Fsm.AddState("reload", new Call(_ => Application.LoadLevelAsync(MenuScene)));
            // GLOBAL_INIT from any state loads the menu scene anew.
            fsm.Fsm.AddGlobalTransition("GLOBAL_INIT", "reload");
            gc.AddComponent<GameControlFsmBack>();
        }
        else
        {
            // Leaving a round: a random battle is over; then the menu.
            fsm.Fsm.AddState("game");
            // Leaving a round asks whether it was a random battle, ending it first if so; both
            // ways finish in title, which loads the menu.
            fsm.Fsm.AddState("exit", Test("IsRandomBattle"));
            fsm.Fsm.AddState("randomEnd", new Call(_ => DataClass.Instance.RandomBattleEnd()));
            fsm.Fsm.AddState("title", new Call(_ => Application.LoadLevelAsync(MenuScene)));
            Transitions(fsm, "exit TRUE randomEnd", "exit FALSE title", "randomEnd FINISHED title");
            fsm.Fsm.AddGlobalTransition("EXIT_GAME", "exit");
            // Game scenes start in "game", with no init state.
            fsm.Fsm.StartState = "game";
        }
        // GameControl gets the FSM only after all its states and transitions are in place.
        Add<GameControl>(gc, g => g.fsm = fsm);

        // In a round, the back key sends BackEvent only to active direct children of Panels, and
        // panels without that method ignore it; on the menu it goes to GameControl with the
        // default SendMessage option, which needs a receiver.
        GameObject panels = O("Panels", canvas);
        // The back key: on the menu's title it asks to quit, elsewhere it steps the menu back; in a
        // round it goes to the open panels (pause, or leave a result).
        O("BackKey").AddComponent<PlayMakerFSM>().Fsm.AddState("listen", new OnBack(menu
            ? () => { if (fsm.ActiveStateName == "title") GameControl.Instance.PopAppExitDialogue(); else gc.SendMessage("BackEvent"); }
            : (Action)(() => { foreach (Transform t in panels.transform) if (t.gameObject.activeSelf) t.gameObject.SendMessage("BackEvent", null, SendMessageOptions.DontRequireReceiver); })));
        Add<GameObjectProvider>(O("GameObjectProvider"), p =>
        {
            // Panels is the one anchor the provider gets, and GameControl's FSM the one prepared
            // FSM.
            p.grabAnchor = new[] { panels.transform };
            p.preparedFSM = new[] { fsm };
        });
        O("loading", panels, false).AddComponent<LoadingEvent>();
        UI<CreditShopUI>("creditShop", panels, c =>
        {
            c.btnTab = Tab("btnTab", c.gameObject, "bucks", "coin");
            c.creditTab = Tab("creditTab", c.gameObject, "bucks", "coin");
            // Six price texts under the credit tab's first child, "bucks".
            c.InappCost = Many<Text>("InappCost", c.creditTab.transform.GetChild(0).gameObject, 6);
            UI<FreeAdBucksTimerUI>("freeAdBucksTimer", c.gameObject, f => f.timerTab = Tab("timerTab", f.gameObject, "timer", "button"));
        }, false);
        // BuildGame takes the canvas as the parent of this object.
        return panels;
    }

    // ---------- the menu scene (LoadSceneUI.sceneName) ----------

    static void BuildMenu()
    {
        GameObject panels = Common(true);

        GameObject title = O("titleMenu", panels);
        foreach (DCGameMode mode in Modes)
        {
            // E.g. AirPistol gives "airpistol": the button's name, its label key and its scene
            // variable value; the upper-case form "AIRPISTOL" is its GameControl event.
            string key = mode.ToString().ToLower();
            GameObject btn = O(key, title);
            Label("name", btn, key);
            // SeasonPlayInfoUI, ButtonToMainFsm and PMButtonToStringVar all sit on the same button
            // object.
            Add<SeasonPlayInfoUI>(btn, s => { s.gameMode = mode; s.postfixString = "point"; });
            Add<ButtonToMainFsm>(btn, b => b.eventName = key.ToUpper());
            Add<PMButtonToStringVar>(btn, b => { b.fsmObjName = "GameControl"; b.varName = "scene"; b.varValue = key; });
        }
        UI<RandomBattleTimerUI>("randomBattle", title, r => { r.activeBtnColor = Color.white; r.deactiveBtnColor = Color.gray; });
        UI<OtherGamesUI>("otherGames", title);

        GameObject bottom = O("bottomMenu", panels);
        Add<BottomMenuUI>(bottom);
        Add<CreditUI>(bottom);
        UI<LicenseUI>("license", bottom);

        UI<GameTypeSelectUI>("gameTypeSelect", panels, g => g.typeTab = Tab("typeTab", g.gameObject, "single", "vs"), false);
        // Inactive; its four slots below point back to it, with indices 0 to 3.
        ChangeRivalUI rival = UI<ChangeRivalUI>("changeRival", panels, null, false);
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            UI<ChangeRivalSlotUI>("slot" + i, rival.gameObject, s => { s.activator = rival; s.vsRewardIndex = n; s.rewardTab = Tab("rewardTab", s.gameObject, "select", "unlock", "lock"); });
        }
        GameObject boost = O("boost", panels, false);
        // Two marks per boost, as many as the two boost levels.
        UI<BoostUI>("zoom", boost, b => { b.boostId = "zoom"; b.upgradeMarkObj = Many<Image>("mark", b.gameObject, 2); });
        UI<BoostUI>("slow", boost, b => { b.boostId = "slow"; b.upgradeMarkObj = Many<Image>("mark", b.gameObject, 2); });
        UI<BoostBadgeUI>("boostBadge", boost, b =>
        {
            b.boostId = new[] { "zoom", "slow" };
            // Many's RectTransforms become plain Transforms for the boostPoint array.
            b.boostPoint = Many<RectTransform>("point", b.gameObject, 2).Select(p => (Transform)p).ToArray();
            b.boostAnchor = Objs("anchor", b.gameObject, 2);
            b.boostNumText = b.boostAnchor.Select(a => O("num", a).AddComponent<Text>()).ToArray();
        });

        GameObject shop = O("shop", panels, false);
        Add<ShopUI>(shop, s => s.itemTab = Tab("itemTab", shop, Enum.GetNames(typeof(DCItemType))));
        Add<BottomMenuShopUI>(shop);
        UI<PMButtonToBack>("shopBack", shop);
        UI<CreditShop>("bucksShop", shop);

        GameObject option = O("option", panels, false);
        // Fill has already given the slider a child, since Slider is a UnityEngine.UI type, so
        // maxValue can be set at once.
        Add<OptionUI>(option).sensitiveSlider.maxValue = 2f;
        UI<PlayServiceUI>("playService", option);
        UI<AppVersionUI>("version", option);
        UI<LanSelectUI>("lanSelect", panels, l => l.lanEntity = new[] { "english", "korean", "japanese", "chinaSimple" }
            .Select(c => new LanSelectUI.LanEntity { id = c, bgImage = O(c, l.gameObject).AddComponent<Image>() }).ToArray(), false);
        // One flag slot per FlagCodeEnum value.
        UI<FlagSelectUI>("flagSelect", panels, f => f.flagSelect = Many<FlagSelectSlot>("flag", f.gameObject, Enum.GetValues(typeof(FlagCodeEnum)).Length), false);
        UI<HelpPage>("help", panels, null, false);
        // Inactive until the menu FSM's gift state starts it by this name.
        UI<AttendanceGift>("attendanceGift", panels, null, false);
    }

    // ---------- the game scenes: one per style ----------

    static void BuildGame(string scene)
    {
        // Any other scene name, "airgun" included, gives the AirGun style.
        DCGameStyle style = scene == "shotgun" ? DCGameStyle.ShotGun : scene == "airpistol" ? DCGameStyle.AirPistol : scene == "bonus" ? DCGameStyle.Bonus : DCGameStyle.AirGun;
        GameObject panels = Common(false);
        // Common built Panels under the canvas, so its parent is the canvas.
        GameObject canvas = panels.transform.parent.gameObject;

        // Field: the main camera at eye height looking down the range, the points, the field cameras.
        GameObject camObj = O("Main Camera", tag: "MainCamera");
        camObj.transform.position = new Vector3(0, 1.6f, 0);
        Camera mainCam = camObj.AddComponent<Camera>();
        // Every style but the air pistol gets ZoomCamera on the main camera.
        if (style != DCGameStyle.AirPistol) camObj.AddComponent<ZoomCamera>().cam = mainCam;
        GameObject field = O("Field");
        Add<FieldSpec>(field, f =>
        {
            f.charPoint = O("charPoint", field).transform;
            f.charPoint.localPosition = new Vector3(1f, 0, -2f);
            f.chat1stPoint = O("chat1stPoint", field).transform;
            f.chat1stPoint.localPosition = new Vector3(0, 1.6f, 0);
            f.targetPoint = O("targetPoint", field).transform;
            // The target point lies 10 m down the range, the same distance as the UI canvas.
            f.targetPoint.localPosition = new Vector3(0, 0, 10f);
            // Five field cameras, all inactive.
            f.fieldCam = Enumerable.Range(0, 5).Select(i => { GameObject c = O("fieldCam" + i, field, false); c.AddComponent<Camera>(); return c; }).ToArray();
        });

        // The init lambda captures these variables, not their values, so it sees the objects
        // assigned further down; if init ran before those assignments, hairs.anchor would throw.
        TrackingAimPoint hairs = null;
        ScopeAimTime scope = null;
        // The sub-game FSM: its first state sets the round's field up, as the scene's graph does.
        GameObject sub = O("SubGameControl");
        PlayMakerFSM sfsm = sub.AddComponent<PlayMakerFSM>();
        sfsm.Fsm.AddState("init", new Call(_ =>
        {
            SubGameControl s = SubGameControl.Instance;
            if (style == DCGameStyle.AirGun) s.GameInitAirgun();
            else if (style == DCGameStyle.ShotGun) s.GameInitShotgun();
            else if (style == DCGameStyle.AirPistol) s.GameInitAirpistol();
            else s.GameInitBonus();
            GameData gd = DataClass.Instance.gameData;
            gd.mainCam = mainCam;
            // The search includes inactive children, so the first-person character's scope camera
            // is found even while switched off.
            Camera sc = gd.current1stCharObj.GetComponentInChildren<Camera>(true);
            gd.scopeCam = sc != null ? sc : mainCam;
            gd.currentAimpoint1 = hairs.anchor;
            gd.scopeTime = scope;
        }));
        // States with no actions, reached by global events or by other components.
        foreach (string s in new[] { "ready", "aim-ready", "aim", "clayShooting1", "clayShooting2", "shot", "reload", "timeover", "gameover",
            "win", "lose", "qualifyResult", "bonusResult", "finalResult", "vsResult", "rank" }) sfsm.Fsm.AddState(s);
        // After the player's shots of a block, the ranking waits until every rival has shot too. A final's
        // result lists the ranking; a bonus result shows this try's reward a second later.
        sfsm.Fsm.AddState("shotEnd", Test("IsAllPlayerShotEnd", true));
        if (style == DCGameStyle.Bonus)
            sfsm.Fsm.AddState("bonusResult", new PMInstanceDelay { time = 1f, parents = new FsmString[] { "UIAnchor" }, objs = new FsmString[] { "bonusReward" }, variable = new[] { new FsmGameObject() } });
        else sfsm.Fsm.AddState("finalResult", new PMInstance { parents = new FsmString[] { "UIAnchor" }, objs = new FsmString[] { "rankList" }, variable = new FsmGameObject[0] });
        Transitions(sfsm, "init FINISHED ready", "shotEnd TRUE rank");
        // Pairs of event and target: AIMSTART goes to clayShooting1 in the shotgun scene and to
        // aim elsewhere; BG_LOADED goes back to ready.
        string[] events = { "AIMSTART", style == DCGameStyle.ShotGun ? "clayShooting1" : "aim", "FIRE", "shot", "RELOAD", "reload",
            "TIMEOVER", "timeover", "GAMEOVER", "gameover", "BG_LOADED", "ready" };
        for (int i = 0; i < events.Length; i += 2) sfsm.Fsm.AddGlobalTransition(events[i], events[i + 1]);
        Add<SubGameControl>(sub, s => s.fsm = sfsm);

        // Gameplay, ahead of the UI that talks to it.
        // Finger offsets are in world units on the UI camera's near plane: shotgunSpeed turns them into
        // canvas units, angularSpeed into the rifle's degrees a second (half a screen: 3.5 a second).
        Add<GunControl>(O("GunControl"), g => { g.gameStyle = style; g.shotgunSpeed = 2000f; g.angularSpeed = 20f; });
        // This must come after Common, since FindWithTag returns the active UICamera that Canvas()
        // made.
        Add<TouchHandler>(O("TouchHandler"), t => t.camUI = GameObject.FindWithTag("UICamera").GetComponent<Camera>());
        if (style == DCGameStyle.ShotGun)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject pad = O("pad" + (i + 1), field, tag: "pad_" + (i + 1));
                // pad1 sits at x −10 facing 60°, pad2 at x 10 facing −60°, both 0.5 m up and 6 m
                // out, tagged pad_1 and pad_2.
                pad.transform.localPosition = new Vector3(i == 0 ? -10f : 10f, 0.5f, 6f);
                pad.transform.localEulerAngles = new Vector3(0, i == 0 ? 60f : -60f, 0);
            }
            Add<TargetLauncherControl>(O("TargetLauncher", field), l => l.clayPref = Clay().transform);
        }
        if (style == DCGameStyle.Bonus)
        {
            Add<TargetBonusClusterControl>(O("BonusCluster", field), b =>
            {
                b.normalTargetTab = BonusTargets("normal", b.gameObject);
                b.huntingTargetTab = BonusTargets("hunting", b.gameObject);
                // A five-slot array, all null.
                b.targetBonus = new TargetBonusControl[5];
                // The check interval shrinks from 1 s at 0 to 0.5 s at 30.
                b.checkIntervalCurve = new AnimationCurve(new Keyframe(0, 1f), new Keyframe(30, 0.5f));
            });
        }

        // In-game UI: crosshair, shot clock, pause, scoreboards, steps, results.
        hairs = UI<TrackingAimPoint>("Hairs", panels);
        GameObject area = O("aimArea", canvas);
        UI<DragToAimPoint>("dragArea", area, d =>
        {
            d.pointer = Many<RectTransform>("pointer", d.gameObject, 2);
            // The pointers sit at the opposite corners of the 1280×720 canvas.
            d.pointer[0].anchoredPosition = new Vector2(-640, 360);
            d.pointer[1].anchoredPosition = new Vector2(640, -360);
        });
        for (int i = 0; i < 2; i++)
        {
            int n = i;
            // RectTransform is a Transform, so Fill has made the pointer before this line sets it:
            // limit0 at the top edge (+360), limit1 at the bottom (−360).
            UI<LimitAllArea>("limit" + i, area, l => l.id = n).pointer.anchoredPosition = new Vector2(0, n == 0 ? 360 : -360);
        }
        UI<TimeLimitUI>("timeLimit", panels, null, false);
        O("perfectShot", panels, false);
        O("simulation-airgunRivalVS", panels, false);
        O("simulation-shotgunRivalVS", panels, false);
        // While the pause panel is open the round's time stands still and the sound is off.
        UI<GamePauseUI>("gamePause", panels, null, false).gameObject.AddComponent<PlayMakerFSM>().Fsm.AddState("paused",
            new Call(_ => Time.timeScale = 0f, _ => Time.timeScale = 1f), new PMChangeMasterVolume { volume = 0f }, new PMChangeMasterVolume { actionInStateExit = true, volume = 1f });
        // Sends RELOAD, which the sub-game FSM turns into its reload state.
        UI<ButtonToSubFsm>("reloadBtn", panels, b => b.eventName = "RELOAD");
        UI<VSPauseInfoUI>("vsPauseInfo", panels, v =>
        {
            v.rewardImage = Many<Image>("reward", v.gameObject, 2);
            v.nameText = Many<Text>("name", v.gameObject, 2);
            v.scoreText = Many<Text>("score", v.gameObject, 2);
            v.iconImage = Many<Image>("icon", v.gameObject, 2);
            v.flagImage = Many<Image>("flag", v.gameObject, 2);
            v.bucksSprite = Art("bucks");
            v.coinSprite = Art("coin");
        }, false);
        UI<BottomInGameUI>("bottomInGame", panels);
        GameObject boosts = O("boostInGame", panels, false);
        foreach (string b in new[] { "zoom", "slow" }) UI<BoostInGameUI>(b, boosts, x => x.boostName = b);
        // Assigned here and read by the init state through the captured variable.
        scope = UI<ScopeAimTime>("scopeAim", panels, null, false);

        if (style == DCGameStyle.ShotGun)
        {
            // Twelve score marks; the shotgun final board below has 24 shot objects and six names
            // and scores.
            UI<ScoreboardShotgun>("scoreboard", panels, s => s.scoreMark = Objs("mark", s.gameObject, 12), false);
            // Placed on the canvas itself, not under Panels: two arrows, each with a "dir" child.
            UI<ClayIndicator>("clayIndicator", canvas, c => { c.indicator = Many<RectTransform>("arrow", c.gameObject, 2); c.indicatorDir = c.indicator.Select(i => O("dir", i.gameObject).transform).ToArray(); });
            UI<ScoreboardShotgunFinal>("scoreboardFinal", panels, s => { s.shotCountObj = Objs("shot", s.gameObject, 24); s.nameText = Many<Text>("name", s.gameObject, 6); s.scoreText = Many<Text>("score", s.gameObject, 6); }, false);
        }
        else if (style == DCGameStyle.Bonus)
        {
            // Three life hearts.
            UI<ScoreboardBonus>("scoreboard", panels, s => s.lifeHeartObj = Objs("heart", s.gameObject, 3), false);
            UI<BonusTimeUI>("bonusTime", panels, b => { b.normalColor = Color.white; b.warnColor = Color.red; }, false);
        }
        else
        {
            // Six scores and markers; the final board has twelve shot objects.
            UI<ScoreboardAirgun>("scoreboard", panels, s => { s.scoreText = Many<Text>("score", s.gameObject, 6); s.missionSpecScoreMarker = Objs("spec", s.gameObject, 6); }, false);
            UI<ScoreboardAirgunFinal>("scoreboardFinal", panels, s => { s.shotCountObj = Objs("shot", s.gameObject, 12); s.nameText = Many<Text>("name", s.gameObject, 6); s.scoreText = Many<Text>("score", s.gameObject, 6); }, false);
        }
        if (style != DCGameStyle.Bonus)
        {
            // Every style but bonus: sixteen shot objects and two scores.
            UI<ScoreboardAirgunVS>("scoreboardVS", panels, s => { s.shotCountObj = Objs("shot", s.gameObject, 16); s.scoreText = Many<Text>("score", s.gameObject, 2); }, false);
        }
        if (style == DCGameStyle.AirGun || style == DCGameStyle.AirPistol)
        {
            // The versus top panel: the last shot's score, its marker (the 8 ring 100 units out).
            UI<AirgunVSPTopStateUI>("vsTopState", panels, v =>
            {
                v.gameObject.AddComponent<Animator>();
                v.lineOf8Point = O("line8", v.gameObject).transform;
                // The 8-ring point lies 100 units along x from the panel.
                v.lineOf8Point.localPosition = new Vector3(100f, 0, 0);
                v.markerObj = O("marker", v.gameObject, false);
                v.markerObj.AddComponent<Image>();
            }, false);
        }
        UI<QualifyStepUI>("qualifyStep", panels, null, false);
        UI<FinalStepUI>("finalStep", panels, null, false);
        UI<VSStepUI>("vsStep", panels, null, false);
        UI<ResultUI>("result", panels, null, false);
        UI<ResultBonusUI>("resultBonus", panels, null, false);
        UI<ResultFinalUI>("resultFinal", panels, r =>
        {
            r.rankText = Many<Text>("rank", r.gameObject, 3);
            // Three medal tabs in gold, silver, bronze order, and the same three for the focus
            // tab.
            r.medalTeb = Tab("medalTab", r.gameObject, "gold", "silver", "bronze");
            r.focusTab = Tab("focusTab", r.gameObject, "gold", "silver", "bronze");
        }, false);
        UI<ResultFinalFailedUI>("resultFinalFailed", panels, null, false);
        UI<ResultVSUI>("resultVS", panels, r => { r.scoreText = Many<Text>("score", r.gameObject, 2); r.nameText = Many<Text>("name", r.gameObject, 2); }, false);
    }

    // A clay: flies (TargetClayMove); its collider tagged "target" passes a hit on (TriggerLink).
    static GameObject Clay()
    {
        return Asset("clay", a =>
        {
            // Each clay carries its own break prefab, built once as "clayBreak".
            a.AddComponent<TargetClayMove>().breakPrefab = Asset("clayBreak");
            a.AddComponent<ClayPoint>();
            GameObject anchor = O("anchor", a);
            // Only the body, under an anchor, is tagged "target", and its 0.3 m sphere collider is
            // the hit area.
            GameObject body = O("body", anchor, tag: "target");
            body.AddComponent<SphereCollider>().radius = 0.3f;
            body.AddComponent<TriggerLink>();
        });
    }

    static Transform BonusTargets(string name, GameObject parent)
    {
        GameObject tab = O(name, parent);
        for (int i = 0; i < 5; i++)
        {
            GameObject t = O("target" + i, tab);
            // Five targets at x = −4, −2, 0, 2, 4, at eye height 1.6 and 12 m out.
            t.transform.localPosition = new Vector3((i - 2) * 2f, 1.6f, 12f);
            // Starts hidden; START shows a target, and HIT or TIMEOUT hides it again. Neither
            // state calls a method.
            PlayMakerFSM fsm = Fsm(t, new[] { "hide", "show" }, "hide START show", "show HIT hide", "show TIMEOUT hide");
            // The body starts inactive and is tagged "target".
            GameObject body = O("body", t, false, "target");
            body.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
            body.AddComponent<TriggerLink>();
            // Added with AddComponent, so its other references are not filled; only the FSM and
            // body are set.
            TargetBonusControl c = t.AddComponent<TargetBonusControl>();
            c.fsm = fsm;
            c.body = body;
        }
        return tab.transform;
    }
}
