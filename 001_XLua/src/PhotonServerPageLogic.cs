/*
 * Drives a server-selection subpage that lists two cloud regions sorted by ping. Awake creates the
 * model and listens for "ChangePhotonServer". Each bring-in refreshes the rows and starts a
 * coroutine that animates them until pinging ends, then refreshes again. Choosing a server asks
 * for confirmation when its ping is higher than the current one. It then stores the address and
 * disconnects if the live connection uses another address.
 */
using UnityEngine;

using Debug = MyDebug.Debug;

using System.Collections;
using System.Collections.Generic;

public class PhotonServerPageLogic : SubPage {
	private PhotonServerModel model;

	void Awake() {
		model = new PhotonServerModel();
		View.SetContext(model);

		Messenger<string>.AddListener("ChangePhotonServer", ChangePhotonServer);
	}

	void OnDestroy() {
		Messenger<string>.RemoveListener("ChangePhotonServer", ChangePhotonServer);
	}

	public override void OnCreate(Hashtable data) {
		model.Title = LanguageManager.inst.GetValue("ServerTitle");
	}

	public override void OnBringIn(Hashtable data) {
		// Stopping earlier coroutines keeps a second bring-in from running two ping animations
		// over the same rows.
		StopAllCoroutines();
		UpdatePage();

		StartCoroutine(PingAllRegionsCoroutine());
	}

	private IEnumerator PingAllRegionsCoroutine() {
		MyPingManager.startPing();
		for (int i = 0; i < 2; i++) {
			var item = model.Table.GetItem(i);
			item.AnimIndex = 0;
		}
		while (MyPingManager.Running()) {
			for (int i = 0; i < 2; i++) {
				var item = model.Table.GetItem(i);
				item.AnimIndex += 1;
				// AnimIndex cycles from 0 to 4 and back to 0, one step every half second.
				if (item.AnimIndex > 4) {
					item.AnimIndex = 0;
				}
			}
			 yield return new WaitForSeconds(0.5f);
		}
		UpdatePage();
	}

	void UpdatePage() {
		var ping_table = new Dictionary<CloudServerRegion, int>(2) {
			{CloudServerRegion.American, MyPingManager.getPing(CloudServerRegion.American)},
			{CloudServerRegion.China, MyPingManager.getPing(CloudServerRegion.China)},
		};
		var list = new List<CloudServerRegion>(2);
		// Example: American 120 and China 80 put China first; equal pings also put China first.
		if (ping_table[CloudServerRegion.American] < ping_table[CloudServerRegion.China]) {
			list.Add(CloudServerRegion.American);
			list.Add(CloudServerRegion.China);
		}else {
			list.Add(CloudServerRegion.China);
			list.Add(CloudServerRegion.American);
		}

		for (var i = 0; i < list.Count; ++i) {
			PhotonServerItemModel itemModel;
			// Existing rows are reused and missing ones are appended, so the table only grows on
			// the first call.
			if (model.Table.Count > i) {
				itemModel = model.Table.GetItem(i);
			}
			else {
				itemModel = new PhotonServerItemModel();
				model.Table.Add(itemModel);
			}
			itemModel.SetValue(list[i], ping_table[list[i]]);
		}
	}

	bool CompareSrvQuality(string address) {
		bool worse = false;
		int newSrvPing = 0;
		int oldSrvPing = 0;

		newSrvPing = MyPingManager.getPing(address);
		oldSrvPing = MyPingManager.getPing(PhotonMatchingManager.inst.ServerAddress);
		// The result is true only when the new server's ping is strictly higher; an equal ping
		// switches without a prompt.
		if (newSrvPing > oldSrvPing) {
			worse = true;
		} else {
			worse = false;
		}
		return worse;
	}

	public void ChangePhotonServer(string address) {
		MonoBehaviourSingleton<RCChatMessageHandler>.inst.RefreshGlobalDisplayMsg();

		if (CompareSrvQuality(address)) {
			ConfirmDialogPage.Show("Hint", "PhotonBadPingWarnning", "Cancel", null, "Continue", () => {
				PhotonMatchingManager.inst.ServerAddress = address;
				StartCoroutine(DisconnectToServer());
				UpdatePage();
			});
		} else {
			PhotonMatchingManager.inst.ServerAddress = address;
			StartCoroutine(DisconnectToServer());
			UpdatePage();
		}
	}
	
	private IEnumerator DisconnectToServer() {
		// Waiting out the transitional states lets the check below see a settled state.
		while (PhotonNetwork.connectionState == ConnectionState.Disconnecting 
			|| PhotonNetwork.connectionState == ConnectionState.Connecting 
			|| PhotonNetwork.connectionState == ConnectionState.InitializingApplication) {
			Debug.Log(PhotonNetwork.connectionState);
			yield return null;
		}
		if (PhotonNetwork.connectionState == ConnectionState.Connected
			&& PhotonNetwork.ServerAddress != PhotonMatchingManager.inst.ServerAddress) {
			PhotonNetwork.Disconnect();
		}
	}
}
