/*
 * Shows the active Missile and MissileGr models on the left and right mount points of a menu
 * plane. Init stores the plane name and loads both active weapons. After that, each re-enable
 * refreshes them, and while the object is enabled the SwitchMissileInMenu message switches one
 * weapon. Instances are cached by weapon name for each side and weapon kind, so switching back to
 * a weapon only toggles visibility.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 菜单中的飞机背后的导弹
/// </summary>
public class ChangeMissileInMenu : MonoBehaviour
{
    private Transform leftMissile;
    private Transform rightMissile;
    private Transform leftMissileGr;
    private Transform rightMissileGr;

    private string planeName;

    /// <summary>
    /// Stays false until Init has set planeName, so OnEnable does not refresh before a plane is
    /// chosen.
    /// </summary>
    private bool inited;

    private string currentMissileName;
    private string currentMissileGrName;


    /// <summary>
    /// Each pool maps a weapon name to the instance created for one mount point; instances are
    /// hidden, not destroyed.
    /// </summary>
    private Dictionary<string, GameObject> leftMissilePools = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> rightMissilePools = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> leftMissileGrPools = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> rightMissileGrPools = new Dictionary<string, GameObject>();
    void Awake()
    {
        leftMissile = transform.Find("ML0");
        rightMissile = transform.Find("MR0");
        leftMissileGr = transform.Find("ML1");
        rightMissileGr = transform.Find("MR1");
    }
    void OnEnable()
    {
        Messenger<string>.AddListener("SwitchMissileInMenu",SwitchMissile);
        if (inited)
        {
            RefreshMissileModel();
        }
    }


    void OnDisable()
    {
        Messenger<string>.RemoveListener("SwitchMissileInMenu", SwitchMissile);
    }

    public void Init(string planeName)
    {
        this.planeName = planeName;
        RefreshMissileModel();
        inited = true;
    }

    private void RefreshMissileModel()
    {
        SwitchMissile(MissileRecordMgr.Inst.GetActiveWeapon());
        SwitchMissile(MissileGrRecordMgr.Inst.GetActiveWeapon());
    }

    /// <summary>
    /// Hides the instance for currentName if it is cached, then reuses or instantiates the one for
    /// newName from path. It caches the new instance, shows it and returns it.
    /// </summary>
    private GameObject Change(Dictionary<string, GameObject> pool, string currentName, string newName, string path)
    {
        if (!string.IsNullOrEmpty(currentName) && pool.ContainsKey(currentName))
        {
            NGUITools.SetActive(pool[currentName], false);
        }
        GameObject destMissile;
        if (pool.ContainsKey(newName))
        {
            destMissile = pool[newName];
        }
        else
        {
            destMissile = GameObject.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(path)) as GameObject;
            pool.Add(newName, destMissile);
        }
        NGUITools.SetActive(destMissile, true);
        return destMissile;
    }

    private void SetTransformProperty(Transform trans, Transform parent, float scale)
    {
        trans.parent = parent;
        trans.localScale = Vector3.one * Mathf.Abs(scale);
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
    }

    private void SwitchMissile(string missile)
    {
        // This is the inverse of this object's x scale, so children cancel it; for example, a
        // plane at scale 0.5 gives its models scale 2.
        float scale = 1.0f / transform.localScale.x;
        WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missile);
        string path = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetMissilPrefabPathWithPlaneName(planeName, missile);
        // The weapon type picks which pair of pools and mount points to use; any other type only
        // resets the layer.
        if (attr.WType == WeaponType.Missile)
        {
            // Nothing is instantiated or moved when the name matches the model already shown.
            if (missile != currentMissileName)
            {
                var left = Change(leftMissilePools, currentMissileName, missile, path);
                var right = Change(rightMissilePools, currentMissileName, missile, path);
                SetTransformProperty(left.transform, leftMissile, scale);
                SetTransformProperty(right.transform, rightMissile, scale);

                currentMissileName = missile;
            }
        }
        else if (attr.WType == WeaponType.MissileGr)
        {
            if (missile != currentMissileGrName)
            {
                var left = Change(leftMissileGrPools, currentMissileGrName, missile, path);
                var right = Change(rightMissileGrPools, currentMissileGrName, missile, path);
                SetTransformProperty(left.transform, leftMissileGr, scale);
                SetTransformProperty(right.transform, rightMissileGr, scale);

                currentMissileGrName = missile;
            }
        }
        // Runs on every call, so newly instantiated models also end up on layer 10 with the rest
        // of the hierarchy.
        NGUITools.SetLayer(gameObject, 10);
    }
}
