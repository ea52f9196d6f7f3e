/*
 * Fills the attached popup list with the localization's known languages and selects the current
 * one. Each change in the list sets Localization.language to the picked value. When no known
 * languages exist, the list's existing items are kept.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    private UIPopupList mList;

    void Start()
    {
        mList = GetComponent<UIPopupList>();

        if (Localization.knownLanguages != null)
        {
            mList.items.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);
            mList.value = Localization.language;
        }
        EventDelegate.Add(mList.onChange, OnChange);
    }
    
    void OnChange ()
    {
        Localization.language = UIPopupList.current.value;
    }
}
