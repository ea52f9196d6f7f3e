using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The page that shows the planes unlocked in a battle: the planes owned before it are kept by
/// TakeSnapshot.
/// </summary>
public class PlaneUnlockedPage : MonoBehaviour
{
    private static List<string> ownedBefore = new List<string>();

    public static void TakeSnapshot()
    {
        ownedBefore = Singleton<PlaneRecordMgr>.inst.GetOwnerPlanes();
    }
}
