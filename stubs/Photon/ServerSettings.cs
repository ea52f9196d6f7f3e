// Stand-in for PUN's ServerSettings as this game's copy of PUN has it: the Photon server address of each cloud region,
// read from Resources/PhotonServerSettings ({"<region>": "<address>"}); here every region is an address of this machine.
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public enum CloudServerRegion
{
    American,
    China
}

public class ServerSettings
{
    static Dictionary<string, object> addresses;

    static Dictionary<string, object> Addresses
    {
        get
        {
            if (addresses == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("PhotonServerSettings");
                addresses = (asset != null ? Json.Deserialize(asset.text) as Dictionary<string, object> : null)
                    ?? new Dictionary<string, object>();
            }
            return addresses;
        }
    }

    public static string FindServerAddressForRegion(int regionIndex)
    {
        return FindServerAddressForRegion((CloudServerRegion)regionIndex);
    }

    public static string FindServerAddressForRegion(CloudServerRegion region)
    {
        object address;
        if (!Addresses.TryGetValue(region.ToString(), out address))
        {
            Debug.LogError("PhotonServerSettings has no address for region " + region);
            return "";
        }
        return (string)address;
    }

    /// <summary>The region whose server has this address; the first region when none has.</summary>
    public static CloudServerRegion FindRegionOfServerAddress(string address)
    {
        foreach (CloudServerRegion region in Enum.GetValues(typeof(CloudServerRegion)))
            if (FindServerAddressForRegion(region) == address) return region;
        return (CloudServerRegion)0;
    }
}
