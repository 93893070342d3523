/*
 * Static helpers for a Unity game: spawning sounds and pooled effects, picking random points
 * inside colliders or on the camera's visible rectangle, parsing small text formats (bracketed
 * random choices, number ranges, trailing numbers in names), formatting numbers, ordinals and
 * times, and assorted transform and hierarchy chores. The methods that build or spawn an audio
 * object share the public sceneStartTime field and stay silent until DCConst.soundDisableTime
 * seconds after it. They then look up clip settings through AudioProvider, configure an
 * AudioSource and hand it to a control component. The pooled variants create an "audio" pool on
 * first use and spawn a Resources prefab into it. Most other methods stand alone, but the markup
 * helpers chain: parseMarkupStringToCodeString calls selectFromRandomBlock once per block.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using Random = UnityEngine.Random;

public static class DCUtility
{
    /// <summary>
    /// Start of the current scene in Time.time seconds. Nothing in this class assigns it, so
    /// whatever sets it decides when the quiet window for spawned sounds begins.
    /// </summary>
    public static float sceneStartTime;

    // send a email
    public static void SendEmail()
    {
        string email = DCConst.email;
        string subject = MyEscapeURL(DCConst.emailSubject);
        string body = MyEscapeURL(DCConst.emailBody);
        // Subject and body are escaped separately and joined into a mailto URI. The OS hands that
        // URI to the default mail client, so nothing is sent from this method.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    // escape a url
    static private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public static int GetBaseDamage(int stage)
    {
        // Linear in stage with a step at 5: stage 3 gives 20 + 6 - 5 = 21, and stage 5 gives 20 +
        // 10 + 10 = 40.
        int dmg = 20 + stage * 2;
        if (stage < 5)
        {
            dmg -= 5;
        }
        else if (stage < 5)
        {
            dmg += 5;
        }
        else
        {
            dmg += 10;
        }
        return dmg;
    }

    public static float GetDodge(int playerID)
    {
        // Ignores playerID and returns the same 50.5 for every caller.
        return 50.5f;
    }

    public static bool IsEllipseCollision(Vector3 pos, Vector3 centerPos, float disX, float disY)
    {
        // Zero or negative semi-axes would divide by zero or describe no ellipse, so they count as
        // no hit.
        if (disX <= 0 || disY <= 0)
            return false;

        // Ellipse test in the XY plane with z ignored: dx²/a² + dy²/b² ≤ 1 means inside or on the
        // edge. Example: center (0,0), disX 2, disY 1, pos (1, 0.5) gives 0.25 + 0.25 = 0.5, which
        // is a hit.
        float currentLength = (pos.x - centerPos.x) * (pos.x - centerPos.x) / (disX * disX) + (pos.y - centerPos.y) * (pos.y - centerPos.y) / (disY * disY);
        if (currentLength > 1.0f)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Scales the collider's center and size by lossyScale, then rotates the center and a random
    /// offset within the box by the transform's rotation. The point is always inside the box in world space.
    /// </summary>
    public static Vector3 getRandomPosFromCollider(BoxCollider collider)
    {
        Vector3 firstPos = collider.center;
        Vector3 firstPosSum = collider.transform.rotation * new Vector3(firstPos.x * collider.transform.lossyScale.x, collider.center.y * collider.transform.lossyScale.y, collider.center.z * collider.transform.lossyScale.z) + collider.transform.position;

        Vector3 firstSize = collider.size;
        Vector3 firstSizeSum = new Vector3(firstSize.x * collider.transform.lossyScale.x, collider.size.y * collider.transform.lossyScale.y, collider.size.z * collider.transform.lossyScale.z);

        // The offset is drawn per axis in the box's scaled, unrotated frame and is only aligned
        // with the box by the rotation on the next line.
        Vector3 res = new Vector3(Random.Range(firstSizeSum.x / -2.0f, firstSizeSum.x / 2.0f), Random.Range(firstSizeSum.y / -2.0f, firstSizeSum.y / 2.0f), Random.Range(firstSizeSum.z / -2.0f, firstSizeSum.z / 2.0f));
        res = collider.transform.rotation * res;
        return firstPosSum + res;
    }

    /// <summary>
    /// Works only in the XY plane. Offset and size are scaled by lossyScale, the transform's
    /// rotation is not applied, and the result's z is 0.
    /// </summary>
    public static Vector3 getRandomPosFromCollider(BoxCollider2D collider, float sizeRatio = 1.0f)
    {
        Vector2 firstPos = collider.offset;
        Vector2 firstPosSum = new Vector2(firstPos.x * collider.transform.lossyScale.x, collider.offset.y * collider.transform.lossyScale.y) + new Vector2(collider.transform.position.x, collider.transform.position.y);

        Vector2 firstSize = collider.size;
        Vector2 firstSizeSum = new Vector2(firstSize.x * collider.transform.lossyScale.x, collider.size.y * collider.transform.lossyScale.y);

        // sizeRatio scales the sampled area about the centre; for example, 0.5 samples the middle
        // half of each axis.
        Vector2 res = new Vector2(Random.Range(firstSizeSum.x * sizeRatio / -2.0f, firstSizeSum.x * sizeRatio / 2.0f), Random.Range(firstSizeSum.y * sizeRatio / -2.0f, firstSizeSum.y * sizeRatio / 2.0f));

        Vector2 sum = firstPosSum + res;
        return new Vector3(sum.x, sum.y, 0.0f);
    }

    public static Vector3 getRandomPosFromCollider(BoxCollider2D collider, float marginLeft, float  marginRight, float  marginTop, float  marginBottom)
    {
        Vector2 firstPos = collider.offset;
        // Margins are in collider-local units and are trimmed before lossyScale is applied, and
        // each margin moves the centre by half its width away from that side. Example: size.x 10,
        // marginLeft 2, marginRight 0 shifts the centre by +1 and gives a width of 8. That makes x
        // range from offset-3 to offset+5, cutting 2 off the left side only.
        Vector2 firstPosSum = new Vector2((firstPos.x + (marginLeft - marginRight) / 2.0f) * collider.transform.lossyScale.x, (collider.offset.y + (marginBottom -  marginTop)/2.0f) * collider.transform.lossyScale.y) + new Vector2(collider.transform.position.x, collider.transform.position.y);

        Vector2 firstSize = collider.size;
        Vector2 firstSizeSum = new Vector2((firstSize.x - (marginLeft + marginRight)) * collider.transform.lossyScale.x, (collider.size.y - ( marginBottom +  marginTop)) * collider.transform.lossyScale.y);

        Vector2 res = new Vector2(Random.Range(firstSizeSum.x / -2.0f, firstSizeSum.x / 2.0f), Random.Range(firstSizeSum.y / -2.0f, firstSizeSum.y / 2.0f));

        Vector2 sum = firstPosSum + res;
        return new Vector3(sum.x, sum.y, 0.0f);
    }

    /// <summary>
    /// Returns (minX, minY, maxX, maxY) of the collider's world rectangle, scaled about its centre
    /// by sizeRatio. It uses the same frame as the sizeRatio random-point overload, so a point
    /// drawn there with the same ratio lies inside this bound.
    /// </summary>
    public static Vector4 getBoundFromCollider(BoxCollider2D collider, float sizeRatio = 1.0f)
    {
        Vector2 firstPos = collider.offset;
        Vector2 firstPosSum = new Vector2(firstPos.x * collider.transform.lossyScale.x, collider.offset.y * collider.transform.lossyScale.y) + new Vector2(collider.transform.position.x, collider.transform.position.y);

        Vector2 firstSize = collider.size;
        Vector2 firstSizeSum = new Vector2(firstSize.x * collider.transform.lossyScale.x, collider.size.y * collider.transform.lossyScale.y);

        return new Vector4(firstPosSum.x - (firstSizeSum.x * sizeRatio) / 2.0f, firstPosSum.y - (firstSizeSum.y * sizeRatio) / 2.0f, firstPosSum.x + (firstSizeSum.x * sizeRatio) / 2.0f, firstPosSum.y + (firstSizeSum.y * sizeRatio) / 2.0f);
    }

    /// <summary>
    /// World XY of the collider's centre with z forced to 0.
    /// </summary>
    public static Vector3 getCenterPosFromCollider(BoxCollider2D collider)
    {
        Vector2 firstPos = collider.offset;
        Vector2 firstPosSum = new Vector2(firstPos.x * collider.transform.lossyScale.x, collider.offset.y * collider.transform.lossyScale.y) + new Vector2(collider.transform.position.x, collider.transform.position.y);
        return new Vector3(firstPosSum.x, firstPosSum.y, 0.0f);
    }

    public static Vector4 getBoundary(Transform t)
    {
        // Uses the straight-line distance to the camera as the viewport depth, so the result is
        // the visible rectangle at that range; for a perspective camera it widens with distance.
        // Camera.main must exist. The return order (left, bottom, right, top) matches
        // getBoundFromCollider.
        float dis = Vector3.Distance(t.position, Camera.main.gameObject.transform.position);
        Vector2 leftBottom = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dis));
        Vector2 rightTop = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(1, 1, dis));
        return new Vector4(leftBottom.x, leftBottom.y, rightTop.x, rightTop.y);
    }

    public static Vector4 getBoundary(Vector3 pos)
    {
        // Same as the Transform overload, measured from a bare position.
        float dis = Vector3.Distance(pos, Camera.main.gameObject.transform.position);
        Vector2 leftBottom = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dis));
        Vector2 rightTop = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(1, 1, dis));
        return new Vector4(leftBottom.x, leftBottom.y, rightTop.x, rightTop.y);
    }

    public static Vector3 getRandomPosInArea(Transform t)
    {
        // A uniform point inside the visible rectangle at t's distance. z is 0 whatever t's depth
        // is.
        Vector4 bound = getBoundary(t);
        float x = Random.Range(bound.x, bound.z);
        float y = Random.Range(bound.y, bound.w);
        return new Vector3(x, y, 0.0f);
    }

    public static Vector3 getRandomPosInArea(Vector3 pos)
    {
        Vector4 bound = getBoundary(pos);
        float x = Random.Range(bound.x, bound.z);
        float y = Random.Range(bound.y, bound.w);
        return new Vector3(x, y, 0.0f);
    }

    public static Vector3 getRandomPosInBoundary(Transform t)
    {
        Vector4 bound = getBoundary(t);
        float width = bound.z - bound.x;
        float height = bound.w - bound.y;
        // Picks a point uniformly along the rectangle's perimeter. selector is a distance walked
        // over four segments laid end to end: top (left to right), right (bottom to top), bottom
        // (left to right), then left (bottom to top). Example with width 4, height 2 and perimeter
        // 12: selector 5 lands on the right edge at bottom+1, 7 on the bottom edge at left+1, and
        // 11 on the left edge at bottom+1.
        float selector = Random.Range(0.0f, (width * 2.0f + height * 2.0f));
        if (selector < width)
        {
            return new Vector3(selector + bound.x, bound.w, 0.0f);
        }
        else if (selector < width + height)
        {
            return new Vector3(bound.z, selector - width + bound.y, 0.0f);
        }
        else if (selector < width * 2 + height)
        {
            return new Vector3(selector - width - height + bound.x, bound.y, 0.0f);
        }
        else
        {
            return new Vector3(bound.x, selector - width * 2 - height + bound.y, 0.0f);
        }
    }

    public static Vector3 getRandomPosInBoundary(Vector3 pos)
    {
        Vector4 bound = getBoundary(pos);
        float width = bound.z - bound.x;
        float height = bound.w - bound.y;
        // Same perimeter walk as the Transform overload.
        float selector = Random.Range(0.0f, (width * 2.0f + height * 2.0f));
        if (selector < width)
        {
            return new Vector3(selector + bound.x, bound.w, 0.0f);
        }
        else if (selector < width + height)
        {
            return new Vector3(bound.z, selector - width + bound.y, 0.0f);
        }
        else if (selector < width * 2 + height)
        {
            return new Vector3(selector - width - height + bound.x, bound.y, 0.0f);
        }
        else
        {
            return new Vector3(bound.x, selector - width * 2 - height + bound.y, 0.0f);
        }
    }


    /// <summary>
    /// Clones through a BinaryFormatter round trip in memory, so every object in the graph must be
    /// [Serializable] or Serialize throws. The copy is built from new instances, and as an
    /// extension method it is called as x.DeepCopy() on any class.
    /// </summary>
    public static T DeepCopy<T>(this T original) where T : class
    {
        using (var ms = new MemoryStream())
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(ms, original);
            // Rewinds the stream so Deserialize reads from the first byte written.
            ms.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(ms);
        }
    }

    // Delete number on tail of string by RegEx
    public static string getPreFixOfNumberdString(string str)
    {
        // Strips only a run of digits at the very end: "enemy12" becomes "enemy", "a1b" is
        // unchanged and "123" becomes empty.
        return Regex.Replace(str, @"\d+$", String.Empty);
    }

    public static string getPreFixOfNumberdString(string str, string exceptString)
    {
        // exceptString is a regex pattern, not literal text, so characters like '.' or '(' keep
        // their regex meaning. Every match is removed before the trailing digits are stripped.
        str = Regex.Replace(str, exceptString, String.Empty);
        return Regex.Replace(str, @"\d+$", String.Empty);
    }

    public static int getPostFixOfNumberedString(string str)
    {
        // Returns the trailing number, or -1 when there is none. "enemy12" yields 12, while
        // "enemy" leaves an empty string that int.Parse rejects, and a run too large for int also
        // ends at -1. Leading zeros are lost: "unit007" gives 7.
        string fixString = getPreFixOfNumberdString(str);
        // What follows the prefix; a name of digits alone has an empty prefix.
        string numberString = str.Substring(fixString.Length);
        int num;
        try
        {
            num = int.Parse(numberString);
        }
        catch
        {
            num = -1;
        }
        return num;
    }

    public static int getPostFixOfNumberedString(string str, string exceptString)
    {
        // The same pattern is removed from str on the next line, so the prefix length lines up
        // with the string it is cut from. Example: str "enemy_12_clone" with exceptString "_clone"
        // reduces to "enemy_12", the prefix is "enemy_", and the result is 12.
        string fixString = getPreFixOfNumberdString(str, exceptString);
        str = Regex.Replace(str, exceptString, String.Empty);
        string numberString = str.Substring(fixString.Length);
        int num;
        try
        {
            num = int.Parse(numberString);
        }
        catch
        {
            num = -1;
        }
        return num;
    }

    public static void InitIntArray(int[] arr, int initValue)
    {
        // Fills every slot in place; a null array throws.
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = initValue;
        }
    }

    public static DCHandler.Handler getDelegateVoid(MonoBehaviour obj, string methodName)
    {
        // Type.GetMethod by name alone sees only public methods and throws AmbiguousMatchException
        // when the name is overloaded. A missing name returns null, which is checked next.
        MethodInfo method = obj.GetType().GetMethod(methodName);
        if (method == null) return null;
        // Binds the method to obj. CreateDelegate throws ArgumentException if the method's
        // signature does not fit DCHandler.Handler.
        return (DCHandler.Handler)Delegate.CreateDelegate(typeof(DCHandler.Handler), obj, method);
    }

    public static void setActiveChild(GameObject obj, bool active)
    {
        // Only direct children are toggled, and grandchildren keep their own active flag.
        foreach (Transform child in obj.transform)
        {
            child.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// The encrypt and decrypt pairs are inverses, so a value must be decoded with the decrypt for
    /// its own type. Float example: 3 becomes (3 + 17) × 25 = 500, and 500 / 25 - 17 gives 3 back,
    /// though float rounding can return large values slightly off.
    /// </summary>
    public static float encryptFloat(float k)
    {
        return (k + 17.0f) * 25.0f;
    }
    public static float decryptFloat(float k)
    {
        return k / 25.0f - 17.0f;
    }

    /// <summary>
    /// XOR is its own inverse, so decryptInt undoes the XOR first and then the addition, the
    /// reverse of encryptInt's order. Near int.MaxValue the + 17 wraps around unchecked, and the
    /// value still round-trips.
    /// </summary>
    public static int encryptInt(int k)
    {
        return (k + 17) ^ 123;
    }
    public static int decryptInt(int k)
    {
        return (k ^ 123) - 17;
    }

    /// <summary>
    /// Same mapping as encryptFloat, in double precision.
    /// </summary>
    public static double encryptDouble(double k)
    {
        return (k + 17.0d) * 25.0d;
    }
    public static double decryptDouble(double k)
    {
        return k / 25.0d - 17.0d;
    }

    public static void ChangeLayersRecursively(Transform trans, string name)
    {
        // NameToLayer returns -1 for a name that is not a defined layer. The recursion walks every
        // descendant depth-first, inactive ones included.
        trans.gameObject.layer = LayerMask.NameToLayer(name);
        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }

    public static class GenericCopier<T>
    {
        /// <summary>
        /// Like DeepCopy above, but accepts any object and casts the copy to T. It throws
        /// InvalidCastException when the copy is not a T.
        /// </summary>
        public static T DeepCopy(object objectToCopy)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, objectToCopy);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }

    public static void soundPopVolume(string name, float volume, Vector3 pos = default(Vector3), bool isLoop = false)
    {
        if (Time.time - sceneStartTime < DCConst.soundDisableTime)
            return;

        // A zero effects volume skips creation entirely; any other effectVolume value does not
        // enter the volume set below.
        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return;
        }

        DCAudioData aData = AudioProvider.Instance.GetAudioData(name);
        if (aData == null) return;

        // Each call builds a fresh, unpooled GameObject, and DontDestroyOnLoad keeps it alive
        // across scene loads. Nothing in this method destroys it afterwards.
        GameObject objAudio = new GameObject("audio-" + name);
        objAudio.transform.position = pos;

        GameObject.DontDestroyOnLoad(objAudio);

        AudioSource src = objAudio.AddComponent<AudioSource>();
        DCAudioControl manager = objAudio.AddComponent<DCAudioControl>();

        src.clip = aData.clip;
        src.loop = isLoop;
        // The caller's volume scales the clip's configured volume: 0.8 × 0.5 gives 0.4.
        src.volume = aData.volume * volume;
        src.maxDistance = aData.range;
        // 3D attenuation starts at half the clip's range and stops at the full range.
        src.minDistance = aData.range / 2.0f;
        src.spread = aData.spread;
        src.pitch = aData.pitch;
        // All AudioSource settings are in place before init and then Startup are called on the
        // control.
        manager.endWithSoundOver = true;
        manager.init();
        manager.Startup();
    }

    public static void soundPopAtOriginPoolSpawn(string name, bool isLoop = false)
    {
        // A pitch of 0 here means the clip's configured pitch is used.
        soundPopPoolSpawn(name, Vector3.zero, 0.0f, isLoop);
    }

    public static void soundPopAtOriginPoolSpawn(string name, float pitch, bool isLoop = false)
    {
        soundPopPoolSpawn(name, Vector3.zero, pitch, isLoop);
    }

    public static void soundPopPoolSpawn(string name, Vector3 pos, float pitch, bool isLoop = false)
    {
        if (Time.time - sceneStartTime < DCConst.soundDisableTime)
            return;

        // Without a SettingData instance no sound is spawned.
        if (SettingData.Instance == null) return;

        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return;
        }

        DCAudioData aData = AudioProvider.Instance.GetAudioData(name);
        if (aData == null) return;

        // AudioProvider can reject the clip, and then nothing is spawned.
        if (AudioProvider.Instance.GetSoundIsAvailable(aData) == false)
        {
            return;
        }

        DCAudioControlPoolSpawner manager;
        
        // The "audio" pool is created on first use. Both branches then spawn the same Resources
        // prefab, which must carry an AudioSource and a DCAudioControlPoolSpawner, or the lines
        // below throw.
        if (!PathologicalGames.PoolManager.Pools.ContainsKey("audio"))
        {
            PathologicalGames.PoolManager.Pools.Create("audio");
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }
        else
        {
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }

        AudioSource src = manager.gameObject.GetComponent<AudioSource>();

        src.clip = aData.clip;
        src.loop = isLoop;
        // The clip's volume is used as is; effectVolume only gates playback above.
        src.volume = aData.volume;
        src.maxDistance = aData.range;
        src.minDistance = aData.range / 2.0f;
        src.spread = aData.spread;
        // Zero acts as "use the clip's pitch", so a pitch of exactly 0 cannot be forced through
        // this parameter.
        if (pitch == 0.0f)
        {
            src.pitch = aData.pitch;
        }
        else
        {
            src.pitch = pitch;
        }

        manager.endWithSoundOver = true;
        manager.init();
        manager.Startup();
    }

    /// <summary>
    /// Same as the overload above, with an added volume override.
    /// </summary>
    public static void soundPopPoolSpawn(string name, Vector3 pos, float pitch, float volume, bool isLoop = false)
    {
        if (Time.time - sceneStartTime < DCConst.soundDisableTime)
            return;

        if (SettingData.Instance == null) return;

        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return;
        }

        DCAudioData aData = AudioProvider.Instance.GetAudioData(name);
        if (aData == null) return;

        if (AudioProvider.Instance.GetSoundIsAvailable(aData) == false)
        {
            return;
        }

        DCAudioControlPoolSpawner manager;

        if (!PathologicalGames.PoolManager.Pools.ContainsKey("audio"))
        {
            PathologicalGames.PoolManager.Pools.Create("audio");
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }
        else
        {
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }
       
        AudioSource src = manager.gameObject.GetComponent<AudioSource>();

        src.clip = aData.clip;
        src.loop = isLoop;


        // Zero is the "use clip volume" value, as with pitch, so a silent volume cannot be
        // requested here.
        if (volume == 0.0f)
        {
            src.volume = aData.volume;
        }
        else
        {
            src.volume = volume;
        }

        src.maxDistance = aData.range;
        src.minDistance = aData.range / 2.0f;
        src.spread = aData.spread;
        if (pitch == 0.0f)
        {
            src.pitch = aData.pitch;
        }
        else
        {
            src.pitch = pitch;
        }

        manager.endWithSoundOver = true;
        manager.init();
        manager.Startup();
    }

    /// <summary>
    /// Same spawn path as soundPopPoolSpawn, but it returns the spawned object, or null on any
    /// early exit. A caller can then stop a looping sound later, for example with removeSound.
    /// </summary>
    public static GameObject SoundPopPoolSpawn(string name, Vector3 pos, float pitch, bool isLoop = false)
    {
        if (Time.time - sceneStartTime < DCConst.soundDisableTime)
            return null;

        if (SettingData.Instance == null) return null;

        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return null;
        }

        DCAudioData aData = AudioProvider.Instance.GetAudioData(name);
        if (aData == null) return null;

        if (AudioProvider.Instance.GetSoundIsAvailable(aData) == false)
        {
            return null;
        }

        DCAudioControlPoolSpawner manager;

        if (!PathologicalGames.PoolManager.Pools.ContainsKey("audio"))
        {
            PathologicalGames.PoolManager.Pools.Create("audio");
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }
        else
        {
            manager = PathologicalGames.PoolManager.Pools["audio"].Spawn(Resources.Load<GameObject>("audioPrefab"), pos, Quaternion.identity).GetComponent<DCAudioControlPoolSpawner>();
        }

        AudioSource src = manager.gameObject.GetComponent<AudioSource>();

        src.clip = aData.clip;
        src.loop = isLoop;
        src.volume = aData.volume;
        src.maxDistance = aData.range;
        src.minDistance = aData.range / 2.0f;
        src.spread = aData.spread;
        if (pitch == 0.0f)
        {
            src.pitch = aData.pitch;
        }
        else
        {
            src.pitch = pitch;
        }

        manager.endWithSoundOver = true;
        manager.init();
        manager.Startup();
        return manager.gameObject;
    }

    /// <summary>
    /// Pooled despite the name, and identical to soundPopAtOriginPoolSpawn(name, isLoop).
    /// </summary>
    public static void soundPopAtOrigin(string name, bool isLoop = false)
    {
        soundPopPoolSpawn(name, Vector3.zero, 0.0f, isLoop);
    }

    public static GameObject SoundPopAtOrigin(string name, bool isLoop = false)
    {
        return SoundPopPoolSpawn(name, Vector3.zero, 0.0f, isLoop);
    }

    public static void soundPopAtOrigin(string name, float pitch, bool isLoop = false)
    {
        soundPopPoolSpawn(name, Vector3.zero, pitch, isLoop);
    }

    public static void soundPopAtOrigin(string name, float pitch, float volume, bool isLoop = false)
    {
        soundPopPoolSpawn(name, Vector3.zero, pitch, volume, isLoop);
    }

    public static void soundPop(string name, Vector3 pos, bool isLoop = false)
    {
        // A pitch of 0 makes the overload below use the clip's pitch.
        soundPop(name, pos, 0.0f, isLoop);
    }

    public static void soundPop(string name, Vector3 pos, float pitch, bool isLoop = false)
    {
        if (Time.time - sceneStartTime < DCConst.soundDisableTime)
            return;

        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return;
        }

        DCAudioData aData = AudioProvider.Instance.GetAudioData(name);
        if (aData == null) return;

        // Unpooled like soundPopVolume, with a new GameObject per call, but the clip volume is
        // used unscaled and the pitch can be overridden.
        GameObject objAudio = new GameObject("audio-" + name);
        objAudio.transform.position = pos;

        AudioSource src = objAudio.AddComponent<AudioSource>();
        DCAudioControl manager = objAudio.AddComponent<DCAudioControl>();

        GameObject.DontDestroyOnLoad(objAudio);

        src.clip = aData.clip;
        src.loop = isLoop;
        src.volume = aData.volume;
        src.maxDistance = aData.range;
        src.minDistance = aData.range / 2.0f;
        src.spread = aData.spread;
        if (pitch == 0.0f)
        {
            src.pitch = aData.pitch;
        }
        else
        {
            src.pitch = pitch;
        }
        manager.endWithSoundOver = true;
        manager.init();
        manager.Startup();
    }

    public static void removeSound(GameObject obj)
    {
        // Only stops playback; the object and its AudioSource remain, and an object without an
        // AudioSource is left alone.
        if (obj.GetComponent<AudioSource>() != null)
        {
            obj.GetComponent<AudioSource>().Stop();
        }
    }

    public static void soundPop(GameObject obj, string name, bool isLoop = false)
    {
        soundPop(obj, name, false, isLoop);
    }

    public static void soundPop(GameObject obj, string name, bool playMode, bool loopMode)
    {
        // Plays on the caller's own object rather than spawning one, and skips the sceneStartTime
        // quiet window used by the spawning methods.
        if (SettingData.Instance == null) return;

        if (SettingData.Instance.effectVolume == 0.0f)
        {
            return;
        }

        if (obj.GetComponent<AudioSource>() == null)
        {
            obj.AddComponent<AudioSource>();
        }
        // playMode only sets playOnAwake; the playback itself is left to
        // AudioProvider.PlayAudioSource.
        obj.GetComponent<AudioSource>().playOnAwake = playMode;
        obj.GetComponent<AudioSource>().loop = loopMode;
        AudioProvider.Instance.PlayAudioSource(obj.GetComponent<AudioSource>(), name);
    }

    public static GameObject effectPop(string oType, Vector3 pos)
    {
        // Returns null when the provider has nothing for oType. The object is positioned before
        // StartupObject runs.
        GameObject obj = GameObjectProvider.Instance.GetObject(oType);
        if (obj == null) return null;
        obj.transform.position = pos;
        GameObjectProvider.Instance.StartupObject(obj);
        return obj;
    }

    public static GameObject effectPop(string oType, Vector3 pos, string audioName)
    {
        GameObject obj = DCUtility.effectPop(oType, pos);
        if (obj == null) return null;
        // playOnAwake is cleared only on a newly added source; an existing source keeps its own
        // setting.
        if (obj.GetComponent<AudioSource>() == null)
        {
            obj.AddComponent<AudioSource>();
            obj.GetComponent<AudioSource>().playOnAwake = false;
        }
        // "=" reuses the effect's type name as the audio name, so effectPop("explosion", pos, "=")
        // plays the audio named "explosion".
        if (audioName == "=")
        {
            AudioProvider.Instance.PlayAudioSource(obj.GetComponent<AudioSource>(), oType);
        }
        else
        {
             AudioProvider.Instance.PlayAudioSource(obj.GetComponent<AudioSource>(), audioName);
        }
        return obj;
    }

    public static GameObject effectPop(GameObject prefabObj, Transform parentObj, Vector3 pos = default(Vector3), Vector3 rot = default(Vector3))
    {
        // Creates a fresh, unpooled instance. Setting transform.parent keeps the world pose, but
        // the next lines overwrite the local pose, so pos and rot are relative to parentObj, or
        // world values when it is null. Scale is always reset to one.
        GameObject particle = GameObject.Instantiate(prefabObj);
        if (parentObj != null)
            particle.transform.parent = parentObj;
        particle.transform.localPosition = pos;
        particle.transform.localEulerAngles = rot;
        particle.transform.localScale = Vector3.one;
        return particle;
    }

    public static void posMatchXY(Transform source, Transform target)
    {
        // Copies target's world x and y onto source while keeping source's own z.
        source.position = new Vector3(target.position.x, target.position.y, source.position.z);
    }

    public static string selectFromRandomBlock(string source)
    {
        // Input is one block such as "[fire, ice, (wind:2, rock)]". Parenthesised groups are
        // pulled out whole first, because splitting on commas and spaces would otherwise break
        // them apart.
        List<string> bRandomList = new List<string>();

        Regex tbRex = new Regex(@"\([0-9A-Za-z:, ]*\)");
        for (Match match = tbRex.Match(source); match.Success; match = match.NextMatch())
        {
            bRandomList.Add(match.Value);
        }
        // Each group leaves a "-" placeholder entry. The block pattern used by
        // parseMarkupStringToCodeString admits no '-', so a "-" entry always stands for a group.
        source = tbRex.Replace(source, "-");
        string[] entries = source.Split(new char[] { '[', ',', ']', ' ' }, StringSplitOptions.RemoveEmptyEntries);

        // A block of separators only, such as "[ ]", yields no entries and an empty result.
        if (entries.Length == 0) return string.Empty;

        string selectedString = entries[Random.Range(0, entries.Length)];

        // When the placeholder wins, a group is drawn again at random from all groups, not the one
        // at that position, and is returned with its parentheses. Example: "[fire, (ice:2, wind)]"
        // gives the entries "fire" and "-", so the result is "fire" half the time and "(ice:2,
        // wind)" otherwise.
        if (selectedString != "-") return selectedString;
        else
        {
            return bRandomList[Random.Range(0, bRandomList.Count)];
        }
    }

    public static string parseMarkupStringToCodeString(string source)
    {
        // The pattern excludes '[' inside a block, so only innermost blocks match and each pass
        // resolves one of them. Example: "A [B, C] D" becomes "A B D" or "A C D". A replacement
        // never contains brackets, so the loop ends.
        Regex rex = new Regex(@"\[[a-zA-Z0-9,\(\): ]+\]");
        while (rex.IsMatch(source))
        {
            Match match = rex.Match(source);
            string replaceString = selectFromRandomBlock(match.Value);
            // A count of 1 replaces only the first match, which is the block just resolved.
            source = rex.Replace(source, replaceString, 1);
        }
        return source;
    }

    public static string removeCodeFromString(string source, string code)
    {
        // Each token of the code string is removed only as a whole word. Example: source "fire
        // ice2 ice" with code "(ice)" leaves "fire ice2 ". "ice2" survives because \b needs a
        // non-word character after "ice", and the leftover spaces are not trimmed.
        string[] cArray = parseCodeStringToCodeList(code);
        for (int i = 0; i < cArray.Length; i++)
        {
            Regex rex = new Regex(@"\b" + Regex.Escape(cArray[i]) + @"\b");
            source = rex.Replace(source, string.Empty);
        }
        return source;
    }

    public static string[] parseCodeStringToCodeList(string source)
    {
        // Commas, spaces and parentheses all separate tokens, and empty pieces are dropped, so
        // "(a, b)c" gives "a", "b" and "c".
        return source.Split(new char[] { ',', ' ', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static bool isRangeIn(string rangeString, int val)
    {
        // Items are comma-separated: "n" matches exactly n, "a-b" is an inclusive range, "-b"
        // means up to b, and "a-" means a or more. Example "1-3,5,8-": 2, 5 and 9 are in, while 4
        // and 6 are not. A non-numeric item makes int.Parse throw rather than return false.
        string[] rangeList = rangeString.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < rangeList.Length; i++)
        {
            if (rangeList[i].IndexOf("-") >= 0)
            {
                string[] oneRange = rangeList[i].Split(new char[]{'-'});
                
                // An empty left side comes from a leading "-".
                if (string.IsNullOrEmpty(oneRange[0]))
                {
                    if (val <= int.Parse(oneRange[1])) return true;
                    continue;
                }
                if (string.IsNullOrEmpty(oneRange[1]))
                {
                    if (val >= int.Parse(oneRange[0])) return true;
                    continue;
                }
                if (val >= int.Parse(oneRange[0])
                        && val <= int.Parse(oneRange[1])) return true;
            }
            else
            {
                if (val == int.Parse(rangeList[i])) return true;
            }
        }
        return false;
    }

    public static string getCostPrefix(string name)
    {
        // An unknown name falls through to an empty prefix.
        switch (name)
        {
            case "cash":
                return "[ffdd55]USD [-]";
            case "coin":
                return "(c)";
            case "ruby":
                return "(r)";
            case "bucks":
                return "(b)";
            case "isNotSale":
                return "Not sale";
            case "isMaxUpgrade":
                return "Max";
        }
        return string.Empty;
    }

    public static string getNumberSeqString(int num, bool highWord = true, string localCode = "english")
    {
        if (localCode == "english")
        {
            // Zero and negative numbers get the lower-case "-th" even when highWord is true.
            if (num <= 0)
            {
                return "-th";
            }

            // 11 to 13 take "th"; other numbers ending in 1 to 3 take "st", "nd" and "rd".
            switch (num % 100 / 10 == 1 ? 0 : num % 10)
            {
                // With highWord true, 112 reaches the default case as "112TH", and 22 gives
                // "22ND".
                case 1:
                    return highWord ? string.Format("{0}ST", num) : string.Format("{0}st", num);
                case 2:
                    return highWord ? string.Format("{0}ND", num) : string.Format("{0}nd", num);
                case 3:
                    return highWord ? string.Format("{0}RD", num) : string.Format("{0}rd", num);
                default:
                    return highWord ? string.Format("{0}TH", num) : string.Format("{0}th", num);
            }
        }
        else if (localCode == "korean")
        {
            if (num <= 0)
            {
                return "-위";
            }
            // The Korean and Japanese forms append a fixed suffix with no case variant, so
            // highWord has no effect on them.
            return num.ToString() + "위";
        }
        else if (localCode == "japanese")
        {
            if (num <= 0)
            {
                return "-位";
            }
            return num.ToString() + "位";
        }
        // Any other localCode yields an empty string.
        return string.Empty;
    }

    public static string numberToOrdinary(int num, string color1, string color2, bool capital = false)
    {
        // Same teen rule as getNumberSeqString: 11 to 13 take "th" and 21 takes "st". The number
        // is formatted with "N0", so 1234 shows with the current culture's group separator, and
        // the digits and the suffix get separate rich-text colour tags.
        switch (num % 100 / 10 == 1 ? 0 : num % 10)
        {
            case 1:
                return capital ? string.Format("<color={0}>{1}</color><color={2}>ST</color>", color1, num.ToString("N0"), color2) : string.Format("<color={0}>{1}</color><color={2}>st</color>", color1, num.ToString("N0"), color2);
            case 2:
                return capital ? string.Format("<color={0}>{1}</color><color={2}>ND</color>", color1, num.ToString("N0"), color2) : string.Format("<color={0}>{1}</color><color={2}>nd</color>", color1, num.ToString("N0"), color2);
            case 3:
                return capital ? string.Format("<color={0}>{1}</color><color={2}>RD</color>", color1, num.ToString("N0"), color2) : string.Format("<color={0}>{1}</color><color={2}>rd</color>", color1, num.ToString("N0"), color2);
            default:
                return capital ? string.Format("<color={0}>{1}</color><color={2}>TH</color>", color1, num.ToString("N0"), color2) : string.Format("<color={0}>{1}</color><color={2}>th</color>", color1, num.ToString("N0"), color2);
        }
    }

    /// <summary>
    /// Shortens large values with one letter per power of 1000 (k, m, g, t, p, e) and at most one
    /// decimal: 1,234,567 becomes "1.2m" and 5,000 becomes "5k". Below 1000 it keeps one fixed
    /// decimal, so 12 gives "12.0". Negative values never reach a suffix branch.
    /// </summary>
    public static string intToSimple(double num, bool capital = false)
    {
        if (num >= 1000000000000000000)
        {
            // The value is cast to float before dividing, which keeps only about seven significant
            // digits.
            float n = (float)num / 1000000000000000000;
            return n.ToString("0.#") + (capital ? "E" : "e");
        }
        else if (num >= 1000000000000000)
        {
            float n = (float)num / 1000000000000000;
            return n.ToString("0.#") + (capital ? "P" : "p");
        }
        else if (num >= 1000000000000)
        {
            float n = (float)num / 1000000000000;
            return n.ToString("0.#") + (capital ? "T" : "t");
        }
        else if (num >= 1000000000)
        {
            float n = (float)num / 1000000000;
            return n.ToString("0.#") + (capital ? "G" : "g");
        }
        else if (num >= 1000000)
        {
            float n = (float)num / 1000000;
            return n.ToString("0.#") + (capital ? "M" : "m");
        }
        else if (num >= 1000)
        {
            float n = (float)num / 1000;
            return n.ToString("0.#") + (capital ? "K" : "k");
        }
        else
        {
            return num.ToString("0.0");
        }
    }

    public static string numberToOrdinary(int num, bool capital = false)
    {
        // Picks the suffix by exact value and adds no separators or colour tags.
        switch (num)
        {
            case 1:
                return capital ? "1ST" : "1st";
            case 2:
                return capital ? "2ND" : "2nd";
            case 3:
                return capital ? "3RD" : "3rd";
            default:
                return capital ? string.Format("{0}TH", num) : string.Format("{0}th", num);
        }
    }

    public static void setToChild(GameObject obj, GameObject parent, bool setToParent = true)
    {
        // Shorthand for the full overload with zero position, identity rotation and unit scale.
        setToChild(obj, parent, Vector3.zero, Quaternion.identity, Vector3.one, setToParent);
    }

    public static void setToChild(GameObject obj, GameObject parent, Vector3 pos, Quaternion rot, Vector3 scale, bool setToParent = true)
    {
        // UI objects keep their anchoredPosition and sizeDelta across the reparent. SetParent with
        // its default keeps the world pose and rewrites those values, so they are put back
        // afterwards. The try absorbs the null reference when obj itself has no RectTransform.
        Vector2 anchoredPos = Vector2.zero;
        Vector2 sizeDelta = Vector2.zero;
        if (obj.GetComponent<RectTransform>() != null)
        {
            anchoredPos = (obj.transform as RectTransform).anchoredPosition;
            sizeDelta = (obj.transform as RectTransform).sizeDelta;
        }
        Transform oldParent = obj.transform.parent;
        if (parent.GetComponent<RectTransform>() != null)
        {
            obj.transform.SetParent(parent.transform);
            try
            {
                (obj.transform as RectTransform).anchoredPosition = anchoredPos;
                (obj.transform as RectTransform).sizeDelta = sizeDelta;
            }
            catch { }
        }
        else
        {
            obj.transform.parent = parent.transform;
        }
        // The local pose is applied relative to the new parent.
        obj.transform.localScale = scale;
        obj.transform.localRotation = rot;
        obj.transform.localPosition = pos;
        // With setToParent false, the object goes back under its old parent through
        // transform.parent, which keeps the world pose. It therefore ends up placed as if it were
        // a child of parent without staying one.
        if (setToParent == false) obj.transform.parent = oldParent;
    }

    public static void tabSelect(GameObject[] selectionList, int num)
    {
        // Exactly one entry, the one at num, ends active. An out-of-range num, including -1,
        // deactivates them all, and a null entry throws.
        if (selectionList == null) return;
        for (int i = 0; i < selectionList.Length; i++)
        {
            if (i == num) selectionList[i].SetActive(true);
            else selectionList[i].SetActive(false);
        }
    }

    public static Vector3 getHitPoint(Vector3 dealer, Vector3 suffer, float attackRadius)
    {
        // Returns the point from dealer toward suffer at attackRadius, capped at the target
        // itself. Example: dealer (0,0,0) and suffer (10,0,0) give (3,0,0) for radius 3 and
        // (10,0,0) for radius 20. If the two points coincide, normalized is zero and dealer is
        // returned.
        return dealer + (suffer - dealer).normalized * ((attackRadius < Vector3.Distance(dealer, suffer)) ? (attackRadius) : (Vector3.Distance(dealer, suffer)));
    }

    public static int getIndexOfArray<T>(T[] array, T arg)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // EqualityComparer<T>.Default handles null elements and uses T's own equality where it
            // defines one; the first matching index wins, and -1 is returned when none matches.
            if (EqualityComparer<T>.Default.Equals(array[i], arg))
            {
                return i;
            }
        }
        return -1;
    }

    public static T getObjectFromList<T>(List<T> list, int index)
    {
        if (list == null || list.Count == 0) return default(T);
        // Wraps any index into range and counts negative ones from the end. With three items,
        // index 4 gives 1, -1 gives 2, and -4 gives 2 because -4 % 3 is -1.
        int i = index % list.Count;
        if (i < 0) i = list.Count + i;
        return list[i];
    }

    public static string pairToText(DCStringIntPair[] statList, string colorName = null, string splitLetter = " ")
    {
        if (statList == null) return string.Empty;
        string res = string.Empty;
        int i = 0;
        foreach (DCStringIntPair p in statList)
        {
            // colorName wraps only the value in a colour tag. Example: [("atk",10),("def",5)] with
            // splitLetter ", " gives "atk 10, def 5". No separator follows the last pair, and a
            // null splitLetter joins the pairs with nothing.
            if (colorName != null) res += string.Format("{0} <color={1}>{2}</color>", p.key, colorName, p.val.ToString());
            else res += string.Format("{0} {1}", p.key, p.val.ToString());
            if (i < statList.Length - 1 && splitLetter != null) res += splitLetter;
            i++;
        }
        return res;
    }

    public static void GetListWindow(int size, int windowSize, int windowPos, ref int startPoint, ref int endPoint)
    {
        if (windowSize >= size)
        {
            startPoint = 0;
            endPoint = size;
            return;
        }
        // Computes a half-open range [startPoint, endPoint) of windowSize items around windowPos,
        // slid to stay inside [0, size). Example with size 10 and windowSize 4: windowPos 5 gives
        // s 3 and e 6, so 3 to 7. windowPos 1 gives s -1 and clamps to 0 to 4, and windowPos 9
        // gives e 10 and clamps to 6 to 10.
        int s = windowPos - Mathf.CeilToInt(windowSize / 2.0f);
        int e = windowPos + Mathf.FloorToInt(windowSize / 2.0f) - 1;
        if (s < 0)
        {
            startPoint = 0;
            endPoint = windowSize;
            return;
        }
        if (e >= size)
        {
            startPoint = size - windowSize;
            endPoint = size;
            return;
        }
        startPoint = s;
        endPoint = e + 1;
    }

    public static int FindIndexHitData(RaycastHit[] hits, GameObject obj)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            // Compares the GameObject that owns each hit's collider, so a hit on a child collider
            // does not match its parent.
            if (hits[i].collider.gameObject == obj)
            {
                return i;
            }
        }
        return -1;
    }

    public static void ChangeLayersRecursively(Transform obj, int layer)
    {
        // Same as the name-based overload, taking a layer index.
        obj.gameObject.layer = layer;
        foreach (Transform child in obj)
        {
            ChangeLayersRecursively(child, layer);
        }
    }

    public static Texture2D TakeShot()
    {
        int width = Screen.width;
        int height = Screen.height;

        // RGB24 without mipmaps, so alpha is dropped. ReadPixels copies from whichever render
        // target is active at the moment of the call, and the caller owns the new texture.
        Texture2D result = new Texture2D(width, height, TextureFormat.RGB24, false);
        result.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        result.Apply();
        return result;
    }

    public static float InverseLerpDouble(double start, double end, double current, bool onlyRightDirection, bool clamp1 = true)
    {
        // Equal ends return 1 before any division by zero.
        if (start == end)
            return 1;
        double small, big;
        // With onlyRightDirection true, a reversed pair is swapped so the result is measured
        // upward from the smaller end. Example with start 10, end 0, current 2: true gives
        // (2-0)/(10-0) = 0.2, while false keeps the order and gives (2-10)/(0-10) = 0.8.
        if (start > end && onlyRightDirection != false)
        {
            small = end;
            big = start;
        }
        else
        {
            small = start;
            big = end;
        }

        float invLerped = (float)((current - small) / (big - small));
        // Without clamp1, values outside 0 to 1 pass through: current 15 over 0 to 10 gives 1.5.
        if (clamp1)
        {
            if (invLerped < 0.0f)
                return 0.0f;
            else if (invLerped > 1.0f)
                return 1.0f;
        }
        return invLerped;
    }

    public static string GetTimeString(System.TimeSpan time)
    {
        string tStr = string.Empty;
        // The layout depends on magnitude. Past a day it is days:hours:minutes, so 1 day 2 h 3 min
        // gives "01:02:03". Past an hour it is HH:MM:SS, and otherwise minutes are unpadded, so 5
        // min 7 s gives "5:07".
        if (time.Days > 0)
        {
            tStr = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Days, time.Hours, time.Minutes);
        }
        else if (time.Hours > 0)
        {
            tStr = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
        }
        else
        {
            tStr = string.Format("{0:D}:{1:D2}", time.Minutes, time.Seconds);
        }
        return tStr;
    }

    public static string GetTimeString(float seconds, int underDotLength)
    {
        string timeString = string.Empty;
        
        // Each unit is added only once seconds reach it, and hours are unpadded. 45.25 with
        // underDotLength 1 gives "45.2", and 3725.5 with 2 gives "1:02:05.50".
        if (seconds >= 3600.0f)
        {
            timeString += ((int)(seconds / 3600.0f)).ToString();
            timeString += ":";
        }
        if (seconds >= 60.0f)
        {
            timeString += ((int)(seconds % 3600.0f) / 60).ToString("D2");
            timeString += ":";
        }
        timeString += ((int)(seconds % 60.0f)).ToString("D2");

        if (underDotLength > 0)
        {
            float overSeconds = seconds - Mathf.Floor(seconds);
            // The fraction is truncated, not rounded.
            overSeconds = Mathf.Floor(overSeconds * Mathf.Pow(10.0f, underDotLength));
            timeString += string.Format(".{0:D" + underDotLength + "}", (int)overSeconds);
        }


        return timeString;
    }

    public static int GetTimeSeconds(System.TimeSpan time)
    {
        // Returns the seconds component, 0 to 59, not TotalSeconds, so 1 min 30 s gives 30.
        return time.Seconds;
    }

    public static float GetGameTime()
    {
        // Same clock as the sceneStartTime comparisons above.
        return Time.time;
    }

    /// <summary>
    /// Dense, zero-based ranks with the highest score first; tied scores share a rank and leave no
    /// gap after them. Example: for [50, 80, 50, 30] the distinct scores in descending order are
    /// 80, 50 and 30, so the result is [1, 0, 1, 2].
    /// </summary>
    public static int[] GetRankBlock(int[] score)
    {
        List<int> tempSortList = new List<int>();
        for (int i = 0; i < score.Length; i++)
        {
            // Each distinct score once, wherever its repeats stand.
            if (!tempSortList.Contains(score[i])) tempSortList.Add(score[i]);
        }
        tempSortList.Sort();
        tempSortList.Reverse();
        //이상한 정렬방식으로 인해(동점이 여러명이여도 1명으로 카운트되기에....)새로만듦 
        int[] blockRankArr = new int[score.Length];
        for (int j = 0; j < score.Length; j++)
        {
            //임시정렬배열에서 현재 스코어값에 해당하는 것의 인덱스를찾아서 등수로쓴다
            blockRankArr[j] = tempSortList.IndexOf(score[j]);
        }
        return blockRankArr;
    }

}
