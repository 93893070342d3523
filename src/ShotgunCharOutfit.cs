/*
 * Builds the shotgun character's visible gun from the equipped shotgun and bullet items and plays
 * its firing effects. UpdateOutfit loads item prefabs into the mount points, keeps the barrel's
 * firePoint child for GunFire, hides every bullet through SetBulletDisplay(-1) and then runs the
 * base outfit update. GunFire needs that call to have run first with a shotgun equipped, since
 * firePoint is set only there.
 */
using UnityEngine;

public class ShotgunCharOutfit : CharOutfit
{
	public Transform gunBodyPoint;
	public Transform gunBarrelPoint;

	public bool useBullet;
	public Transform gunBulletPoint1;
	public Transform gunBulletPoint2;
	public Transform placeBulletPoint1;
	public Transform placeBulletPoint2;
	public GameObject popOutBulletPrefab;

	public GameObject gunFireFxPrefab;

	private Transform firePoint;

	/// <summary>
	/// Each equipped ID is looked up in ItemStatic.dict; the shotgun supplies two prefabs, body and
	/// barrel, while one bullet prefab fills all four bullet points.
	/// </summary>
	public override void UpdateOutfit()
	{
		UserData userData = DataClass.Instance.userData;
		
		string equippedShotgun = userData.GetEquippedItemOf(DCItemType.Shotgun);
		string equippedBullet = userData.GetEquippedItemOf(DCItemType.Bullet);

		if (!string.IsNullOrEmpty(equippedShotgun)) 
		{
			GameObject prefab = Resources.Load<GameObject>(ItemStatic.dict[equippedShotgun].playablePrefabPath);
			gunBodyPoint.FillObject(prefab);

			prefab = Resources.Load<GameObject>(ItemStatic.dict[equippedShotgun].playablePrefab2Path);
			// firePoint is the child named "firePoint" under the transform FillObject returns for
			// the barrel.
			firePoint = gunBarrelPoint.FillObject(prefab).FindChild("firePoint");
		}

		if (!string.IsNullOrEmpty(equippedBullet) && useBullet) 
		{
			gunBulletPoint1.FillObject(Resources.Load<GameObject>(ItemStatic.dict[equippedBullet].playablePrefabPath));
			gunBulletPoint2.FillObject(Resources.Load<GameObject>(ItemStatic.dict[equippedBullet].playablePrefabPath));
			placeBulletPoint1.FillObject(Resources.Load<GameObject>(ItemStatic.dict[equippedBullet].playablePrefabPath));
			placeBulletPoint2.FillObject(Resources.Load<GameObject>(ItemStatic.dict[equippedBullet].playablePrefabPath));
		}

        SetBulletDisplay(-1);

        base.UpdateOutfit();
	}

	public void GunFire()
	{
		DCUtility.soundPopAtOrigin("skeetShot");
		Instantiate(gunFireFxPrefab, firePoint.position, firePoint.rotation);
	}

    public void SoundPop(string soundName)
    {
        DCUtility.soundPopAtOrigin(soundName);
    }

    /// <summary>
    /// Spawns one ejected bullet at each placed-bullet point without changing which bullets are
    /// shown.
    /// </summary>
    public void PopOutBullet()
    {
        Instantiate(popOutBulletPrefab, placeBulletPoint1.position, placeBulletPoint1.rotation);
        Instantiate(popOutBulletPrefab, placeBulletPoint2.position, placeBulletPoint2.rotation);
    }
    /// <summary>
    /// Layout 0 shows both in-gun bullets, 1 shows in-gun 2 and placed 1, 2 shows in-gun 1 and
    /// placed 1, and 3 shows both placed ones. Any other value, such as the -1 UpdateOutfit passes,
    /// hides all four. Does nothing when useBullet is false.
    /// </summary>
    public void SetBulletDisplay(int layout)
    {
        if (!useBullet) return;
        switch(layout)
        {
            case 0 :
                gunBulletPoint1.gameObject.SetActive(true);
                gunBulletPoint2.gameObject.SetActive(true);
                placeBulletPoint1.gameObject.SetActive(false);
                placeBulletPoint2.gameObject.SetActive(false);
                break;
            case 1 :
                gunBulletPoint1.gameObject.SetActive(false);
                gunBulletPoint2.gameObject.SetActive(true);
                placeBulletPoint1.gameObject.SetActive(true);
                placeBulletPoint2.gameObject.SetActive(false);
                break;
            case 2 :
                gunBulletPoint1.gameObject.SetActive(true);
                gunBulletPoint2.gameObject.SetActive(false);
                placeBulletPoint1.gameObject.SetActive(true);
                placeBulletPoint2.gameObject.SetActive(false);
                break;
            case 3 :
                gunBulletPoint1.gameObject.SetActive(false);
                gunBulletPoint2.gameObject.SetActive(false);
                placeBulletPoint1.gameObject.SetActive(true);
                placeBulletPoint2.gameObject.SetActive(true);
                break;
            default:
                gunBulletPoint1.gameObject.SetActive(false);
                gunBulletPoint2.gameObject.SetActive(false);
                placeBulletPoint1.gameObject.SetActive(false);
                placeBulletPoint2.gameObject.SetActive(false);
                break;
        }
    }
}
