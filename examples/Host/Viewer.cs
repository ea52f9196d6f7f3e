// The host's player on the main menu of a plain Level1 run: two seconds after the main page shows, it prints the
// missiles the menu plane carries and the missile model shown, then double-taps the middle of the screen (the close-up
// area), as a finger would through FingerGestures, and prints the close-up switch ("MainUICloseUpUpdate"), the page
// and where the close-up camera has moved.
using System;
using System.Collections;
using UnityEngine;

namespace Host
{
    public class Viewer : MonoBehaviour
    {
        public static void View()
        {
            GameObject go = new GameObject("Viewer");
            DontDestroyOnLoad(go);
            go.AddComponent<Viewer>();
        }

        IEnumerator Start()
        {
            yield return Shopper.MainPageShown();
            yield return new WaitForSeconds(2f);
            GameObject plane = GameObject.Find("MenuPlane");
            if (plane != null)
            {
                string slots = "";
                foreach (string slot in new[] { "ML0", "MR0", "ML1", "MR1" })
                {
                    foreach (Transform missile in plane.transform.Find(slot))
                    {
                        if (missile.gameObject.activeSelf) slots += " " + slot + "=" + missile.name;
                    }
                }
                string shown = "";
                foreach (GameObject model in plane.GetComponent<MissileModelManager>().missileModels)
                {
                    if (model.activeSelf) shown += " " + model.name;
                }
                Console.WriteLine("[host] menu plane " + Singleton<PlaneRecordMgr>.inst.CurrentPlane + " missiles:" + slots + "; missile model shown:" + shown);
            }
            Messenger<bool>.AddListener("MainUICloseUpUpdate", OnCloseUp);
            Console.WriteLine("[host] double tap on the close-up area");
            FindObjectOfType<ExtFingerGestures>().SendMessage("OnDoubleTap",
                new TapGesture { Taps = 2, StartPosition = new Vector2(Screen.width / 2f, Screen.height / 2f) });
            Console.WriteLine("[host] close-up page shown: " + MonoSingleton<PageController>.inst.IsCloseUpPageActive);
            yield return new WaitForSeconds(1.5f);
            Console.WriteLine("[host] close-up camera at " + FindObjectOfType<CameraCloseUp>().camera3d.transform.localPosition);
            Messenger<bool>.RemoveListener("MainUICloseUpUpdate", OnCloseUp);
        }

        void OnCloseUp(bool closeUp)
        {
            Console.WriteLine("[host] MainUICloseUpUpdate " + closeUp);
        }
    }
}
