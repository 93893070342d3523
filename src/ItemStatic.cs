/*
 * Item definitions kept as scene components: each ItemStatic adds itself to a static dictionary
 * keyed by its GameObject name when it wakes, then hides its GameObject when enabled. MakeList
 * builds the sorted full list and one list per item type from that dictionary, so it has to run
 * after the Awake calls of the items it should include. GetList then returns the list for a
 * DCItemType. The dictionary and lists are static and shared by every instance. Registration is
 * skipped while StartFlag.isStart is false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemStatic : MonoBehaviour {
    /// <summary>
    /// All registered items sorted by dictionary key, which is the GameObject name; null until
    /// MakeList runs.
    /// </summary>
    public static List<ItemStatic> list;

    public static List<ItemStatic> airgunList;
    public static List<ItemStatic> shotgunList;
    public static List<ItemStatic> scopeList;
    public static List<ItemStatic> bulletList;
    public static List<ItemStatic> gloveList;
    public static List<ItemStatic> licenseList;
    public static List<ItemStatic> airPistolList;
    public static List<ItemStatic> goggleList;

    /// <summary>
    /// Keyed by GameObject name; the first item registered under a name is kept and later items
    /// with the same name are ignored.
    /// </summary>
    public static Dictionary<string, ItemStatic> dict;

    public DCItemType itemType;

    public string itemName;

    public ItemOption itemOption;

    public GameObject playablePrefab;

    public string playablePrefabPath;

    public GameObject playablePrefab2;

    public string playablePrefab2Path;

    public Material playableMat;

    public string playableMatPath;

    public GameObject showcasePrefab;

    public string showcasePrefabPath;

    public int limitLicense;

    public DCCost cost;

    public bool isAdFreeAvailable;

    void Awake() {
        // An item that wakes before StartFlag.isStart is set is never registered, since Awake runs
        // only once per object.
        if (!StartFlag.isStart) {
            return;
        }

        // Created by whichever registering item wakes first.
        if (dict == null) {
            dict = new Dictionary<string, ItemStatic>();
        }

        if (!dict.ContainsKey(gameObject.name)) {
            dict.Add(gameObject.name, this);
        }
    }

    void OnEnable() {
        // Awake has already run by the time this fires, so the item is still registered after
        // being deactivated.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Make different type item lists
    /// </summary>
    public static void MakeList() {
        // When no item has registered, dict is null and every list keeps its previous value, null
        // if MakeList never built it.
        if (dict != null) {
            // Sorted by name with the default string comparer, so for example "Gun10" comes before
            // "Gun2".
            list = dict.OrderBy(kp => kp.Key)
                       .Select(kp => kp.Value)
                       .ToList();

            // Each typed list uses the same ordering, so its items keep the same relative order
            // they have in list.
            airgunList = dict.OrderBy(pair => pair.Key)
                             .Where(pair => pair.Value.itemType == DCItemType.Airgun)
                             .Select(pair => pair.Value)
                             .ToList();
            
            shotgunList = dict.OrderBy(pair => pair.Key)
                              .Where(pair => pair.Value.itemType == DCItemType.Shotgun)
                              .Select(pair => pair.Value)
                              .ToList();

            scopeList = dict.OrderBy(pair => pair.Key)
                            .Where(pair => pair.Value.itemType == DCItemType.Scope)
                            .Select(pair => pair.Value)
                            .ToList();

            bulletList = dict.OrderBy(pair => pair.Key)
                             .Where(pair => pair.Value.itemType == DCItemType.Bullet)
                             .Select(pair => pair.Value)
                             .ToList();

            gloveList = dict.OrderBy(pair => pair.Key)
                            .Where(pair => pair.Value.itemType == DCItemType.Glove)
                            .Select(pair => pair.Value)
                            .ToList();

            airPistolList = dict.OrderBy(pair => pair.Key)
                            .Where(pair => pair.Value.itemType == DCItemType.Airpistol)
                            .Select(pair => pair.Value)
                            .ToList();

            goggleList = dict.OrderBy(pair => pair.Key)
                            .Where(pair => pair.Value.itemType == DCItemType.Goggle)
                            .Select(pair => pair.Value)
                            .ToList();

            licenseList = dict.OrderBy(pair => pair.Key)
                              .Where(pair => pair.Value.itemType == DCItemType.License)
                              .Select(pair => pair.Value)
                              .ToList();
        }
    }

    /// <summary>
    /// Returns the list built by the last MakeList call. It is null before MakeList runs and for
    /// any DCItemType not handled below.
    /// </summary>
    public static List<ItemStatic> GetList (DCItemType itemType) {
        switch (itemType) {
            case DCItemType.Airgun:
                return airgunList;
            case DCItemType.Shotgun:
                return shotgunList;
            case DCItemType.Scope:
                return scopeList;
            case DCItemType.Bullet:
                return bulletList;
            case DCItemType.Glove:
                return gloveList;
            case DCItemType.License:
                return licenseList;
            case DCItemType.Airpistol:
                return airPistolList;
            case DCItemType.Goggle:
                return goggleList;
            default:
                return null;
        }
    }
}
