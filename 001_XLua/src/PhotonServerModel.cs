/*
 * Holds the data-bound models of the Photon server picker: a title and a collection of rows, each
 * row showing one cloud region. SetValue fills a row from a region and its ping, marking it
 * selected when its address equals the one PhotonMatchingManager uses; Click asks for a switch by
 * broadcasting the row's address under "ChangePhotonServer", leaving the reconnect to whoever
 * listens.
 */
using Debug = MyDebug.Debug;
using Collection = EZData.Collection;
using Context = EZData.Context;
using EZData;

/// <summary>
/// One row of the server list: region name, ping status, connection state and warning.
/// </summary>
public class PhotonServerItemModel : Context {
	private int ping;
	/// <summary>
	/// Server address resolved from the region in SetValue; Click compares and broadcasts it, so
	/// SetValue must run first.
	/// </summary>
	private string address;
	private CloudServerRegion region;

	public Property<string> ItemNameProperty {
		get { return _privateItemNameProperty; }
	}
	/// <summary>
	/// Each bindable value keeps one readonly Property object for the row's lifetime; the plain
	/// property beside it reads and writes through that object.
	/// </summary>
	private readonly Property<string> _privateItemNameProperty = new Property<string>();

	public string ItemName {
		get { return ItemNameProperty.GetValue(); }
		set { ItemNameProperty.SetValue(value); }
	}

	public Property<int> AnimIndexProperty {
		get { return _privateAnimIndexProperty; }
	}
	private readonly Property<int> _privateAnimIndexProperty = new Property<int>();

	public int AnimIndex {
		get { return AnimIndexProperty.GetValue(); }
		set { AnimIndexProperty.SetValue(value); }
	}


	public Property<bool> SelectedProperty {
		get { return _privateSelectedProperty; }
	}
	private readonly Property<bool> _privateSelectedProperty = new Property<bool>();

	public bool Selected {
		get { return SelectedProperty.GetValue(); }
		set { SelectedProperty.SetValue(value); }
	}

	public Property<string> ButtonTextProperty {
		get { return _privateButtonTextProperty; }
	}
	private readonly Property<string> _privateButtonTextProperty = new Property<string>();

	public string ButtonText {
		get { return ButtonTextProperty.GetValue(); }
		set { ButtonTextProperty.SetValue(value); }
	}
		
	public Property<bool> WarnningVisibleProperty {
		get { return _privateWarnningVisibleProperty; }
	}
	private readonly Property<bool> _privateWarnningVisibleProperty = new Property<bool>();

	public bool WarnningVisible {
		get { return WarnningVisibleProperty.GetValue(); }
		set { WarnningVisibleProperty.SetValue(value); }
	}



	public void Click() {
		// Selecting the server already in use does nothing.
		if (address != PhotonMatchingManager.inst.ServerAddress) {
			Messenger<string>.Broadcast("ChangePhotonServer", address);
		}
	}

	public void SetValue(CloudServerRegion region, int ping) {
		this.region = region;
		// Address comes from ServerSettings for this region and is what both the selected check
		// and Click compare against.
		this.address = ServerSettings.FindServerAddressForRegion(region);
		this.ping = ping;
		this.ItemName = UIDataUtils.GetPhotonServerAlias(region);
		if (this.address == PhotonMatchingManager.inst.ServerAddress) {
			Selected = true;
			// Button text is the localised "Connected" or "Disconnected" entry.
			ButtonText = LanguageManager.inst.GetValue("Connected");
		}
		else {
			Selected = false;
			ButtonText = LanguageManager.inst.GetValue("Disconnected");
		}
		// AnimIndex doubles as the signal-strength frame; 4 means good, and anything lower shows
		// the warning.
		this.AnimIndex = PingToStatus(ping);
		// E.g. ping 200 gives 3, so the warning shows; ping 90 gives 4 and hides it.
		if (AnimIndex < 4) {
			this.WarnningVisible = true;
		} else {
			this.WarnningVisible = false;
		}
	}

	/// <summary>
	/// Ping below 150 gives 4, 150–299 gives 3, and 300 or more gives 2.
	/// </summary>
	private int PingToStatus(int ping) {
		if (ping < 150) {
			return 4;
		}
		if (ping < 300) {
			return 3;
		}
		return 2;
	}
}

/// <summary>
/// Top-level context of the server picker: a title plus the rows in Table.
/// </summary>
public class PhotonServerModel : Context {
	public Property<string> TitleProperty {
		get { return _privateTitleProperty; }
	}
	private readonly Property<string> _privateTitleProperty = new Property<string>();

	public string Title {
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public Collection<PhotonServerItemModel> Table {
		get { return _privateTable; }
	}
	private readonly Collection<PhotonServerItemModel> _privateTable = new Collection<PhotonServerItemModel>(false);
}
