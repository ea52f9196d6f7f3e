// The host's scripted player for the main menu's store (--store): once the main page shows, it opens the store as
// the main page's store button does, prints the rows the store shows, taps one row of each kind and the monthly card
// (the game's log lines tell what each tap did), prints the player's diamonds, and quits.
using System;
using System.Collections;
using UnityEngine;

namespace Host
{
    public class Shopper : MonoBehaviour
    {
        /// <summary>
        /// Kept so the final report can read the local server's MonthlyDays after the monthly card
        /// is tapped.
        /// </summary>
        GameServer.LocalGameServer.Account account;

        public static void Shop(GameServer.LocalGameServer.Account account)
        {
            // The player holds a monthly card with today's reward not yet received.
            account.MonthlyDays = 30;
            // Same shape as the Monthly value that the local server's ReceiveMonthlyReward writes
            // back after paying, where received is then true.
            account.Profile["Monthly"] = "{\"days\": 30, \"received\": false}";
            GameObject go = new GameObject("Shopper");
            DontDestroyOnLoad(go);
            go.AddComponent<Shopper>().account = account;
        }

        /// <summary>Waits until the main menu (Level2) shows its main page.</summary>
        public static IEnumerator MainPageShown()
        {
            // Polls once a frame; both the scene name and the main-page flag must hold.
            while (Application.loadedLevelName != "Level2" || !MonoSingleton<PageController>.inst.IsMainPageActive)
            {
                yield return null;
            }
        }

        IEnumerator Start()
        {
            yield return MainPageShown();
            PageController pages = MonoSingleton<PageController>.inst;
            Transform store = pages.ShowPopPage("ShopPage", null).transform;
            // Two frames pass after the page is shown before its grid and labels are read.
            yield return null;
            yield return null;
            Transform grid = store.Find("Scroll/Grid");
            Console.WriteLine("[host] store: " + Text(store, "Title") + ", " + grid.childCount + " rows");
            // Row indices, -1 while none is found; only the first exchange row of each kind is
            // kept.
            int firstExchange = -1, goldExchange = -1, otherExchange = -1;
            for (int i = 0; i < grid.childCount; i++)
            {
                Transform row = grid.GetChild(i);
                ShopItemModel item = (ShopItemModel)row.GetComponent<NguiItemDataContext>().GetContext();
                Console.WriteLine(string.Format("[host] row {0}: {1} | {2} {3} for {4} {5}", i, Text(row, "Name"), Text(row, "Amount"),
                    Sprite(row, "AmountIcon"), Text(row, "Price"), item.IsExchange ? Sprite(row, "PriceIcon") : "(store price)"));
                // Rows that are not exchanges are printed but, apart from row 0, never tapped.
                if (!item.IsExchange) continue;
                if (firstExchange < 0) firstExchange = i;
                if (item.erData.IsGoldToDarkCrystal) { if (goldExchange < 0) goldExchange = i; }
                else if (otherExchange < 0) otherExchange = i;
            }
            Console.WriteLine("[host] monthly card: " + Text(store, "Monthly/Price") + " (" + Text(store, "Monthly/LeftDay") + ")");
            // The pushed offer is printed only while its name label is enabled.
            if (store.Find("StorePush/Name").GetComponent<UILabel>().enabled)
                Console.WriteLine("[host] pushed offer: " + Text(store, "StorePush/Name") + " for " + Text(store, "StorePush/Price") + ", "
                    + Text(store, "StorePush/Expire"));

            // Row 0 is tapped without checking its kind or that the grid has any rows.
            Tap(grid, 0, "a diamond pack");
            if (goldExchange >= 0) Tap(grid, goldExchange, "a gold-to-diamond exchange, with " + UserProfile.inst.Gold + " gold");
            if (goldExchange >= 0) pages.ClickSecondMask();
            if (otherExchange >= 0) Tap(grid, otherExchange, "a diamond-to-gold exchange");
            // Hidden whether or not a tap above opened it.
            pages.HidePage("CrystalExchangePage", null);
            int diamonds = UserProfile.inst.Diamond;
            Console.WriteLine("[host] tap the monthly card, with " + diamonds + " diamonds");
            UICamera.Notify(store.Find("Monthly").gameObject, "OnClick", null);
            // Waits until the diamond count differs from the snapshot or 5 s pass, then waits 1.2
            // s more. If the tap leads the local server to pay the day's reward, diamonds rise by
            // its MonthlyDailyDiamond of 100 and MonthlyDays drops from 30 to 29.
            float until = Time.time + 5f;
            while (UserProfile.inst.Diamond == diamonds && Time.time < until) yield return null;
            yield return new WaitForSeconds(1.2f);
            Console.WriteLine("[host] server: monthly card days left " + account.MonthlyDays + "; diamonds now " + UserProfile.inst.Diamond
                + ", monthly card: " + Text(store, "Monthly/Price") + " (" + Text(store, "Monthly/LeftDay") + ")");
            Application.Quit();
        }

        static void Tap(Transform grid, int row, string what)
        {
            Console.WriteLine("[host] tap row " + row + ": " + what);
            // Sends OnClick to the row through UICamera.Notify, as a tap on it would, without any
            // screen input.
            UICamera.Notify(grid.GetChild(row).gameObject, "OnClick", null);
        }

        /// <summary>
        /// A missing path makes Find return null, so the GetComponent call then throws.
        /// </summary>
        static string Text(Transform t, string path) { return t.Find(path).GetComponent<UILabel>().text; }

        static string Sprite(Transform t, string path) { return t.Find(path).GetComponent<UISprite>().spriteName; }
    }
}
