using UnityEngine;

/// <summary>The look of a cannon shell: shows the child named after the cannon that fired it (the first child for an unknown cannon).</summary>
public class BulletDisplay : MonoBehaviour
{
    public void BindCannon(string cannonName)
    {
        Transform shown = transform.Find(cannonName);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetActive(shown != null ? child == shown : i == 0);
        }
    }
}
