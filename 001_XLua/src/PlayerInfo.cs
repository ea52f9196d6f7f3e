/*
 * Carries one player's identity, planes, weapons and online battle state. Offline, the
 * three-argument constructor builds the local player from just a plane and a pose; online, the
 * long constructor fills the profile, then ToString serializes the fields to a JSON object that
 * the string constructor reads back on the other side. Position and rotation are not in the JSON,
 * so a copy rebuilt from it keeps zero position and identity rotation.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// What a battle needs to build one player's plane: who the player is, the planes and weapons,
/// and for online battles the Photon ids, camp and robot grade data. Online it travels as the
/// JSON object ToString gives and the string constructor reads.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// String fields start empty rather than null; equipment, technology and premiumSnapshot below
    /// start null.
    /// </summary>
    public string id = string.Empty;
    public string photonId = string.Empty;
    public string alias = string.Empty;
    public string tag = string.Empty;
    public string teamName = string.Empty;
    public string teamAvatar = string.Empty;
    public string avatar = string.Empty;
    public string plane1 = string.Empty;
    public string plane2 = string.Empty;
    public string plane3 = string.Empty;
    public string cannonName = string.Empty;
    public string missileName = string.Empty;
    public string missileGrName = string.Empty;
    public int exp;
    public int medal;
    public int area;
    /// <summary>JSON list of equipment ids.</summary>
    public string equipment;
    /// <summary>JSON object of technology id to level.</summary>
    public string technology;
    /// <summary>JSON list of the premium snapshot.</summary>
    public string premiumSnapshot;
    /// <summary>
    /// viewID, camp, activePlane and the HP values are set by neither field-setting constructor;
    /// they are assigned afterwards or arrive through the JSON constructor.
    /// </summary>
    public int viewID;
    public Camps camp = Camps.NULL;
    /// <summary>Which of plane1..plane3 flies: 0 to 2.</summary>
    public int activePlane;
    public float HP;
    public float OriginalHP;
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    /// <summary>The local player of an offline battle (named "Player").</summary>
    public PlayerInfo(string plane, Vector3 position, Quaternion rotation)
    {
        // The offline player's id is fixed to "Player"; plane2, plane3 and the weapons stay empty.
        id = "Player";
        plane1 = plane;
        this.position = position;
        this.rotation = rotation;
    }

    public PlayerInfo(string id, string photonId, string name, string tag, string teamName, string teamAvatar, string avatar,
                      string plane1, string plane2, string plane3, string cannonName, string missileName, string missileGrName,
                      int exp, int medal, int area, string equipment, string technology, string premiumSnapshot)
    {
        this.id = id;
        this.photonId = photonId;
        // The name parameter is stored in alias and travels in the JSON under "alias".
        this.alias = name;
        this.tag = tag;
        this.teamName = teamName;
        this.teamAvatar = teamAvatar;
        this.avatar = avatar;
        this.plane1 = plane1;
        this.plane2 = plane2;
        this.plane3 = plane3;
        this.cannonName = cannonName;
        this.missileName = missileName;
        this.missileGrName = missileGrName;
        this.exp = exp;
        this.medal = medal;
        this.area = area;
        this.equipment = equipment;
        this.technology = technology;
        this.premiumSnapshot = premiumSnapshot;
    }

    public PlayerInfo(string json)
    {
        Dictionary<string, object> d = Json.Deserialize(json) as Dictionary<string, object>;
        if (d == null)
        {
            // Bad JSON is only logged; the object keeps its defaults, so the id stays empty.
            MyDebug.Debug.LogError("PlayerInfo: not a player " + json);
            return;
        }
        // Missing or null keys read as an empty string or 0, so partial messages still load.
        id = Text(d, "id");
        photonId = Text(d, "photonId");
        alias = Text(d, "alias");
        tag = Text(d, "tag");
        teamName = Text(d, "teamName");
        teamAvatar = Text(d, "teamAvatar");
        avatar = Text(d, "avatar");
        plane1 = Text(d, "plane1");
        plane2 = Text(d, "plane2");
        plane3 = Text(d, "plane3");
        cannonName = Text(d, "cannonName");
        missileName = Text(d, "missileName");
        missileGrName = Text(d, "missileGrName");
        exp = Number(d, "exp");
        medal = Number(d, "medal");
        area = Number(d, "area");
        // These three are kept only when the JSON value is a string; a nested list or object gives
        // null.
        equipment = d.ContainsKey("equipment") ? d["equipment"] as string : null;
        technology = d.ContainsKey("technology") ? d["technology"] as string : null;
        premiumSnapshot = d.ContainsKey("premiumSnapshot") ? d["premiumSnapshot"] as string : null;
        viewID = Number(d, "viewID");
        // camp travels as its int value; a missing key gives (Camps)0.
        camp = (Camps)Number(d, "camp");
        activePlane = Number(d, "activePlane");
        // HP accepts any JSON number, long or double, converted to float; missing gives 0.
        HP = d.ContainsKey("HP") ? System.Convert.ToSingle(d["HP"]) : 0f;
        OriginalHP = d.ContainsKey("OriginalHP") ? System.Convert.ToSingle(d["OriginalHP"]) : 0f;
    }

    private static string Text(Dictionary<string, object> d, string key)
    {
        object v;
        // Non-string values are turned to text, e.g. the number 5 becomes "5".
        return d.TryGetValue(key, out v) && v != null ? v.ToString() : string.Empty;
    }

    private static int Number(Dictionary<string, object> d, string key)
    {
        object v;
        // Convert.ToInt32 rounds a double to the nearest even on ties, so 2.5 gives 2 and 3.5
        // gives 4.
        return d.TryGetValue(key, out v) && v != null ? System.Convert.ToInt32(v) : 0;
    }

    public string GetActivePlane()
    {
        // activePlane 1 gives plane2 and 2 gives plane3; 0 and any out-of-range value fall back to
        // plane1.
        switch (activePlane)
        {
            case 1:
                return plane2;
            case 2:
                return plane3;
            default:
                return plane1;
        }
    }

    public override string ToString()
    {
        // Keys match those the string constructor reads, so the two round-trip every field except
        // position and rotation.
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["id"] = id;
        d["photonId"] = photonId;
        d["alias"] = alias;
        d["tag"] = tag;
        d["teamName"] = teamName;
        d["teamAvatar"] = teamAvatar;
        d["avatar"] = avatar;
        d["plane1"] = plane1;
        d["plane2"] = plane2;
        d["plane3"] = plane3;
        d["cannonName"] = cannonName;
        d["missileName"] = missileName;
        d["missileGrName"] = missileGrName;
        d["exp"] = exp;
        d["medal"] = medal;
        d["area"] = area;
        d["equipment"] = equipment;
        d["technology"] = technology;
        d["premiumSnapshot"] = premiumSnapshot;
        d["viewID"] = viewID;
        d["camp"] = (int)camp;
        d["activePlane"] = activePlane;
        d["HP"] = HP;
        d["OriginalHP"] = OriginalHP;
        return Json.Serialize(d);
    }
}
