/*
 * When enabled, swaps the player's equipped bullet model in under a mount point. It then launches
 * the rigidbody with a randomized explosion force and spin.
 */
using UnityEngine;

public class PtcPopOut : MonoBehaviour {

    public Transform bulletMeshPoint;

    public Transform exploPoint;
    public Rigidbody bulletRigid;

    public float pow;
    public Vector3 torque;

    void OnEnable()
    {

        UpdateBullet();
        PopBullet();

    }

    void UpdateBullet()
    {

        UserData ud = DataClass.Instance.userData;

        bulletMeshPoint.FillObject(Resources.Load<GameObject>(ItemStatic.dict[ud.GetEquippedItemOf(DCItemType.Bullet)].playablePrefabPath), false);

    }

    void PopBullet()
    {

        // Force is scaled by 0.8 to 1.2 and its origin is jittered up to 0.01 on x and z, so each
        // pop flies a little differently; 20 is the explosion radius.
        bulletRigid.AddExplosionForce(
            pow * Random.Range(0.8f, 1.2f),
            exploPoint.position + new Vector3(Random.Range(-0.01f, 0.01f), 0, Random.Range(-0.01f, 0.01f)),
            20);

        bulletRigid.AddTorque(torque * Random.Range(0.8f, 1.2f));

    }

}
