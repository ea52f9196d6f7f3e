/*
 * Singleton that tracks the rented time left on cannons and missiles and swaps an expired active
 * weapon for another one that can be equipped. The four Load*Record calls fill the state, and each
 * one counts toward loadModel. Once all four have arrived and the "ResetServerTime" message has
 * been received, UpdateTimeLeft runs, and after that it runs every second. Only the active cannon
 * and the active missile use up time: each one's remaining time is its stored value minus the
 * server time passed since its activation timestamp. Purchases and added time first rebase the
 * stored value to "remaining from now" and then switch the active weapon.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WeaponRecordMgr : MonoBehaviour {
	
	/// <summary>
	/// Used as the active weapons until a record is loaded, and kept when a Load*Record call gets
	/// null or empty input.
	/// </summary>
	private const string defaultCannon = "AGUN";
	private const string defaultMissile = "STDM";
	
	//记录下buy物理炮时的武器装备快照
	private WeaponSnapshot snapshot;
	/// <summary>
	/// Built lazily from the current active weapons if TakeSnapshot has not been called yet.
	/// </summary>
	public WeaponSnapshot Snapshot {
		get {
			if (snapshot == null) {
				TakeSnapshot();
			}
			return snapshot;
		}
	}
	

	// 各个武器的剩余时间 刚购买武器时的时刻
    //武器使用中 实际剩余时间 = 持续时间 - (当前服务器时间 - 刚购买武器时的时刻)
	//武器没使用 实际剩余时间 = 持续时间
	// 刚购买武器时的时刻
	private double activeCannonTime = 0.0; 
	private double activeMissileTime = 0.0;
	
	private string activeCannon = defaultCannon;
	private string activeMissile = defaultMissile;
	
	// 各个武器的剩余时间 服务器刷新时的实际剩余时间
	private Dictionary<string, double> cannonTimeLeft = new Dictionary<string, double>();
	private Dictionary<string, double> missileTimeLeft = new Dictionary<string, double>();
	
	/// <summary>
	/// One count per Load*Record call, so four means both time tables and both active records have
	/// been loaded.
	/// </summary>
	private int loadModel = 0; //必须加载完所有数据，才能计时
	/// <summary>
	/// Once set, OnResetServerTime no longer forces an immediate update.
	/// </summary>
	private bool updated = false; //是否刷新过持续时间
	private bool resettedServerTime = false;
	
	private static WeaponRecordMgr _inst = null;
    /// <summary>
    /// Uses an instance already in the scene if there is one, otherwise creates a new GameObject to
    /// host it.
    /// </summary>
    public static WeaponRecordMgr Inst {
		get {
			if (_inst == null) {
				_inst = FindObjectOfType(typeof(WeaponRecordMgr)) as WeaponRecordMgr;
				if (_inst == null) {
					GameObject obj = new GameObject("WeaponRecordMgr");
					_inst = obj.AddComponent<WeaponRecordMgr>();
				}
			}
			return _inst;
		}
	}
	
	void Awake() {
		// A second instance destroys itself, so the first one stays the shared instance across
		// scenes.
		if (_inst != null && _inst != this) {
			Destroy(gameObject);
			return; 
		}
		else {
			_inst = this;
		}
		DontDestroyOnLoad(gameObject);
		
		// Polls from the start, but UpdateTimeLeft does nothing until the server time has been
		// reset.
		InvokeRepeating("UpdateTimeLeft", 1.0f, 1.0f);
		
		Messenger.AddListener("ResetServerTime", OnResetServerTime);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener("ResetServerTime", OnResetServerTime);
	}
	
	/// <summary>
	/// Free weapons are stored with 0 seconds. They stay equippable through IsFree instead of
	/// through remaining time.
	/// </summary>
	public void LoadCannonTimeLeftRecord(Dictionary<string, int> _recordData) {
        cannonTimeLeft.Clear();
        if (_recordData != null) {
            foreach (var kv in _recordData) {
				if (DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(kv.Key)) {
					cannonTimeLeft[kv.Key] = 0;
				}
				else {
					cannonTimeLeft[kv.Key] = kv.Value;
				}
            }
        }
        AddLoadModel();
	}
	
	public void LoadMissileTimeLeftRecord(Dictionary<string, int> _recordData) {
        missileTimeLeft.Clear();
        if (_recordData != null) {
            foreach (var kv in _recordData) {
                if (DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(kv.Key)) {
					missileTimeLeft[kv.Key] = 0;
				}
				else {
					missileTimeLeft[kv.Key] = kv.Value;
				}
            }
        }
        AddLoadModel();
	}
	
	/// <summary>
	/// Expects "name:serverTime", for example "AGUN:1000" gives active cannon AGUN activated at
	/// 1000. Any other shape falls back to the free cannon with time 0. A non-numeric time makes
	/// double.Parse throw before AddLoadModel is reached.
	/// </summary>
	public void LoadActiveCannonRecord(string _recordData) {
		if (!string.IsNullOrEmpty(_recordData)) {
			string[] cannonRecord = _recordData.Split(':');
			if (cannonRecord.Length == 2) {
				activeCannon = cannonRecord[0];
				activeCannonTime = double.Parse(cannonRecord[1]);
			}
			else {
				activeCannon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeCannon;
				activeCannonTime = 0;
			}
		}
		AddLoadModel();
	}
	
	public void LoadActiveMissileRecord(string _recordData) {
		if (!string.IsNullOrEmpty(_recordData)) {
			string[] missileRecord = _recordData.Split(':');
			if (missileRecord.Length == 2) {
				activeMissile = missileRecord[0];
				activeMissileTime = double.Parse(missileRecord[1]);
			}
			else {
				activeMissile = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissile;
				activeMissileTime = 0;
			}
		}
		AddLoadModel();
	}
	
	/// <summary>
	/// If the server time is not yet reset here, OnResetServerTime runs the update once it arrives.
	/// The counter returns to 0, so a later ClearWeapon or reload is counted again.
	/// </summary>
	private void AddLoadModel() {
		++loadModel;
		if (resettedServerTime && loadModel >= 4) {
			UpdateTimeLeft();
			loadModel = 0;
		}
	}
	
	//更新武器的剩余时间，用于什么时候需要换炮这种有锁需求的业务
	private void UpdateTimeLeft() {
		// The time math depends on TimeManager's ServerTime, so nothing is evaluated before the
		// reset message.
		if (!resettedServerTime) {
			return;
		}
		updated = true;
		double cannonTime = GetWeaponTimeLeft(activeCannon);
		if (cannonTime <= 0) {
			string newCannon = FindCanEquipWeapon(DataMgrSingleton<WeaponAttrMgr>.Inst.CannonNames);
			// FindCanEquipWeapon may return the current weapon, for example when it is free, and
			// then no switch happens.
			if (newCannon != activeCannon) {
				SwitchCannon(newCannon);
			}
		}
		double missileTime = GetWeaponTimeLeft(activeMissile);
		if (missileTime <= 0) {
			string newMissile = FindCanEquipWeapon(DataMgrSingleton<WeaponAttrMgr>.Inst.MissileNames);
			if (newMissile != activeMissile) {
				SwitchMissile(newMissile);
			}
		}
	}
	
	#region 购买武器的相关方法
	/// <summary>
	/// Throws away the outgoing weapon's leftover time and starts the new weapon's clock at the
	/// current server time.
	/// </summary>
	private void SwitchCannon(string _newCannonName) {
		cannonTimeLeft[activeCannon] = 0.0;
		activeCannonTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
		activeCannon = _newCannonName;
		BroadcastMsgAfterSwitchCannon();
	}
	
	private void SwitchMissile(string _newMissileName) {
		missileTimeLeft[activeMissile] = 0.0;
		activeMissileTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
		activeMissile = _newMissileName;
		BroadcastMsgAfterSwitchMissile();
	}

	private void BroadcastMsgAfterSwitchCannon() {
	}
	
	private void BroadcastMsgAfterSwitchMissile() {
	}
	#endregion

	/// <summary>
	/// Returns the Code of the first equippable non-free weapon in list order. If there is none, it
	/// returns the first equippable free one, or an empty string. Example: with [free A, paid B
	/// with time, C], the result is B.
	/// </summary>
	private string FindCanEquipWeapon(List<string> weaponNames) {
		string firstFreeWeapon = string.Empty;
		foreach (string weaponName in weaponNames) {
			bool isCanEquip = IsWeaponCanEquip(weaponName);
			if (isCanEquip) {
				WeaponAttr weapon = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
				if (weapon.IsFree) {
					if (string.IsNullOrEmpty(firstFreeWeapon)) {
						firstFreeWeapon = weapon.Code;
					}
				}
				else {
					firstFreeWeapon = weapon.Code;
					break;
				}
			}
		}
		return firstFreeWeapon;
	}

	/// <summary>
	/// Picks the equippable weapon with the highest ID. On a tie the earlier entry is kept, because
	/// the comparison is strict.
	/// </summary>
	private string FindStrongestWeapon(List<string> weaponNames) {
		float maxID = int.MinValue;
		string strongestWeapon = string.Empty;
		foreach (string weaponName in weaponNames) {
			bool isCanEquip = IsWeaponCanEquip(weaponName);
			if (isCanEquip) {
				WeaponAttr weapon = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
				if (weapon.ID > maxID) {
					maxID = weapon.ID;
					strongestWeapon = weaponName;
				}
			}
		}
		return strongestWeapon;
	}

	public bool IsWeaponCanEquip(string _weaponName) {
		bool isCanEquip = false;
		//有剩余时间>0
		double timeLeft = GetWeaponTimeLeft(_weaponName);
		if (timeLeft > 0) {
			isCanEquip = true;
		}
		//或者是免费的
		else {
			WeaponAttr weapon = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(_weaponName);
			if (weapon.IsFree) {
				isCanEquip = true;
			}
		}
		return isCanEquip;
	}
	
	public bool IsWeaponActive(string _weaponName) {
		// A name counts as active if it matches either slot.
		if (_weaponName == activeCannon || _weaponName == activeMissile) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 查询武器的剩余效果时间
	/// </summary>
	/// <param name="_weaponName">武器名</param>
	public double GetWeaponTimeLeft(string _weaponName) {
		double _timeLeft = 0.0;
		double _timeStart = 0.0;
		if (cannonTimeLeft.ContainsKey(_weaponName)) {
			_timeLeft = cannonTimeLeft[_weaponName];
			_timeStart = activeCannonTime;
		} else if (missileTimeLeft.ContainsKey(_weaponName)) {
			_timeLeft = missileTimeLeft[_weaponName];
			_timeStart = activeMissileTime;
		} else {
			_timeLeft = 0.0;
		}
		double timeLeft = 0.0;
		if (IsWeaponActive(_weaponName)) {
			double timeActive = MonoBehaviourSingleton<TimeManager>.inst.ServerTime - _timeStart;
			timeLeft = _timeLeft - timeActive;
		} else {
			timeLeft = _timeLeft;
		}
		if (timeLeft < 0) {
			timeLeft = 0.0;
		}
		return timeLeft;
	}
	
	public string GetActiveCannon() {
		return activeCannon;
	}
	
	public string GetActiveMissile() {
		return activeMissile;
	}
	
	public string GetSnapshotCannon() {
		return Snapshot.cannon;
	}
	
	public string GetSnapshotMissile() {
		return Snapshot.missile;
	}
	
	/// <summary>
	/// Types other than Cannon, Missile and MissileGr are ignored.
	/// </summary>
	public void PurchaseWeapon(string weaponName, int waresID) {
		WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);

		if (attr.WType == WeaponType.Cannon || attr.WType == WeaponType.Missile) {
			PurchaseTimeLimitWeapon(weaponName, waresID);
		}
		else if (attr.WType == WeaponType.MissileGr) {
			MissileGrRecordMgr.Inst.PurchaseWeapon(weaponName, waresID);
		}
	}
	
	/// <summary>
	/// 增加武器的额外持续时间
	/// </summary>
	/// <param name="weaponName">武器名</param>
	/// <param name="time">增加时间/s</param>
	public void AddWeaponLeftTime(string weaponName, int time) {
		WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
		Dictionary<string, double> weaponRecord = null;
		if (attr.WType == WeaponType.Cannon) {
			weaponRecord = cannonTimeLeft;
		}
		else if (attr.WType == WeaponType.Missile){
			weaponRecord = missileTimeLeft;
		}
		if (weaponRecord != null) {
			double timeLeft = GetWeaponTimeLeft(weaponName);
			weaponRecord[weaponName] = timeLeft + time;
			if (attr.WType == WeaponType.Cannon) {
				activeCannonTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			}
			else if (attr.WType == WeaponType.Missile){
				activeMissileTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			}
		}
		UpdateTimeLeft();
	}
	
	private void PurchaseTimeLimitWeapon(string weaponName, int waresID) {
		WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
		WeaponWares wares = null;
		// An out-of-range waresID adds no time and sends no request.
		if (waresID >= 0 && waresID < attr.WaresList.Count) {
			wares = attr.WaresList[waresID];
		}
		if (wares == null) {
			return;
		}
		// Time is added before the switch, and the server request is sent after the local state
		// changes.
		AddWeaponLeftTime(weaponName, wares.Time);
		
		if (attr.WType == WeaponType.Cannon) {
			if (weaponName != activeCannon) {
				SwitchCannon(weaponName);
			}
			RequestPurchaseCannon(weaponName, waresID);
		}
		else if (attr.WType == WeaponType.Missile) {
			if (weaponName != activeMissile) {
				SwitchMissile(weaponName);
			}
			RequestPurchaseMissile(weaponName, waresID);
		}
	}
	
	private void RequestPurchaseCannon(string weaponName, int waresID) {
		Statistics.inst.RecordBuyCannon();
		Client.inst.Request("PurchaseCannon",weaponName,waresID);
	}
	
	private void RequestPurchaseMissile(string weaponName, int waresID) {
		Statistics.inst.RecordBuyMissile();
		Client.inst.Request("PurchaseMissile",weaponName,waresID);
	}

	/// <summary>
	/// 武器退款
	/// </summary>
	public Cost GetRefund(string _weaponName) {
		Cost cost = null;
		double timeLeft = GetWeaponTimeLeft(_weaponName);
		if (timeLeft > 0) {
			WeaponAttr attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(_weaponName);
			var lastWares = attr.WaresList[attr.WaresList.Count-1];
			CostType type = lastWares.Cost.CostType;
			int val = (int)(lastWares.Cost.CostValue * ((float)timeLeft/lastWares.Time));
			cost = new Cost(type, val);
		}
		if (cost == null) {
			cost = new Cost(CostType.gold, 0);
		}
		return cost;
	}
	
	/// <summary>
	/// 进入firinggame之前 设置快照记录
	/// </summary>
	public void TakeSnapshot() {
		// The same object is reused, so earlier holders of Snapshot see the new values.
		if (snapshot == null) {
			snapshot = new WeaponSnapshot();
		}
		snapshot.cannon = activeCannon;
		snapshot.missile = activeMissile;
	}

	//需要清空缓存的武器数据
	public void ClearWeapon() {
		// Null records empty both tables but keep the current active names. The four calls also
		// add four to loadModel, which can trigger an update.
		LoadCannonTimeLeftRecord(null);
		LoadMissileTimeLeftRecord(null);
		LoadActiveCannonRecord(null);
		LoadActiveMissileRecord(null);
	}

	private void OnResetServerTime() {
		resettedServerTime = true;
		// Runs the first update here only if all four loads came in before the reset message.
		if (!updated && loadModel>=4) {
			loadModel = 0;
			UpdateTimeLeft();
		}
	}
}
