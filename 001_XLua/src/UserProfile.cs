/*
 * Holds the local player's profile as one lazily created instance. Values that screens show
 * (alias, avatar, level, exp progress and currencies) are stored in Property objects, and each
 * plain property reads and writes through its Property. Write-only string properties pass
 * serialized records to their record managers to parse; their values are not kept here. The money
 * methods at the end work out shortfalls against gold or diamonds, convert a shortfall into
 * diamonds through the exchange-rate table, and take or refund costs.
 */
using EZData;
using UnityEngine;

public class UserProfile
{
	private static UserProfile _inst = null;

	public static UserProfile inst
	{
		get
		{
			// Created on first access; IsExist lets callers test for an instance without creating
			// one.
			if (_inst == null) 
			{
				_inst = new UserProfile();
			}
			
			return _inst;
		}
	}

    public static bool IsExist
    {
        get
        {
            return (_inst != null);
        }
    }

    public int id
    {
        get;
        set;
    }

    public string FacebookId
    {
        get;
        set;
    }

    /// <summary>
    /// Write-only from outside: the three ids are read only through SocialUserId, which picks one
    /// by platform.
    /// </summary>
    public string GameCenterId { private get; set; }
    public string GooglePlayId { private get; set; }
    public string AmazonId { private get; set; }

    /// <summary>
    /// Returns the id for the configured platform, and an empty string for every other platform;
    /// SocialAccountChecker compares this with the signed-in account's id.
    /// </summary>
    public string SocialUserId
    {
        get
        {
            if (GameConfigManager.inst.Config.currentPlatform == Platform.GooglePlay) 
            {
                return GooglePlayId;
            }
            else if (GameConfigManager.inst.Config.currentPlatform == Platform.AppStore) 
            {
                return GameCenterId;
            }
            else if (GameConfigManager.inst.Config.currentPlatform == Platform.Amazon) 
            {
                return AmazonId;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// The alias lives only in this Property; UserAlias reads and writes it.
    /// </summary>
    private readonly Property<string> _privateUserAliasProperty = new Property<string>();
	public Property<string> UserAliasProperty
	{
		get
		{
			return _privateUserAliasProperty;
		}
	}
	
	public string UserAlias
	{
		get
		{
			return UserAliasProperty.GetValue();
		}
		set
		{
			UserAliasProperty.SetValue(value);
		}
	}

    private readonly Property<string> _privateUserAvatarProperty = new Property<string>();
    public Property<string> UserAvatarProperty
    {
        get
        {
            return _privateUserAvatarProperty;
        }
    }

    public string UserAvatar
    {
        get
        {
            return UserAvatarProperty.GetValue();
        }
        set
        {
            // int.Parse throws on text that is not a number. Out-of-range ids fall back to 1: with
            // OpenAvatarNum 10, "12" or "0" stores "1", and "05" stores "5" because the stored
            // text comes from the parsed number.
            int avatarId = int.Parse(value);

            if(avatarId > DataMgrSingleton<GameEtcCfgMgr>.Inst.OpenAvatarNum || avatarId < 1)
            {
                avatarId = 1;
            }

            UserAvatarProperty.SetValue(avatarId.ToString());
        }
    }

    public string PlayerTag
    {
        get;
        set;
    }

	private readonly Property<int> _privateLevelProperty = new Property<int>();
	public Property<int> LevelProperty
	{
		get
		{
			return _privateLevelProperty;
		}
	}
	
	public int Level
	{
		get
		{
			return LevelProperty.GetValue();
		}
		set
		{
			LevelProperty.SetValue(value);
		}
	}

    /// <summary>
    /// Setting Exp also sets Level and ExpProgress from ExpDataMgr, but setting Level directly
    /// leaves exp unchanged.
    /// </summary>
    private int exp;

    public int Exp
    {
        get
        {
            return exp;
        }
        set
        {
            exp = value;

            Level = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(value);

            ExpProgress = DataMgrSingleton<ExpDataMgr>.Inst.CalcLevelProgress(value);
        }
    }

    private readonly Property<float> _privateExpProgressProperty = new Property<float>();
    public Property<float> ExpProgressProperty
    {
        get
        {
            return _privateExpProgressProperty;
        }
    }

    public float ExpProgress
    {
        get
        {
            return ExpProgressProperty.GetValue();
        }
        set
        {
            ExpProgressProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privateGoldProperty = new Property<int>();

    public Property<int> GoldProperty
    {
        get
        {
            return _privateGoldProperty;
        }
    }

    public int Gold
    {
        get
        {
            return GoldProperty.GetValue();
        }
        set
        {
            // Negative totals clamp to zero, so with 30 gold, Gold -= 50 leaves 0. Diamond and the
            // crystal currencies below follow the same rule.
            if(value < 0)
            {
                value = 0;
            }

            GoldProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privateDiamondProperty = new Property<int>();

    public Property<int> DiamondProperty
    {
        get
        {
            return _privateDiamondProperty;
        }
    }

    public int Diamond
    {
        get
        {
            return DiamondProperty.GetValue();
        }
        set
        {
            if(value < 0)
            {
                value = 0;
            }

            DiamondProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privatePowerFragmentProperty = new Property<int>();

    public Property<int> PowerFragmentProperty
    {
        get
        {
            return _privatePowerFragmentProperty;
        }
    }

    public int PowerFragment
    {
        get
        {
            return PowerFragmentProperty.GetValue();
        }
        set
        {
            if(value < 0)
            {
                value = 0;
            }

            PowerFragmentProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privatePowerShardProperty = new Property<int>();

    public Property<int> PowerShardProperty
    {
        get
        {
            return _privatePowerShardProperty;
        }
    }

    public int PowerShard
    {
        get
        {
            return PowerShardProperty.GetValue();
        }
        set
        {
            if(value < 0)
            {
                value = 0;
            }

            PowerShardProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privatePowerCrystalProperty = new Property<int>();

    public Property<int> PowerCrystalProperty
    {
        get
        {
            return _privatePowerCrystalProperty;
        }
    }

    public int PowerCrystal
    {
        get
        {
            return PowerCrystalProperty.GetValue();
        }
        set
        {
            if(value < 0)
            {
                value = 0;
            }

            PowerCrystalProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privateDarkCrystalProperty = new Property<int>();

    public Property<int> DarkCrystalProperty
    {
        get
        {
            return _privateDarkCrystalProperty;
        }
    }

    public int DarkCrystal
    {
        get
        {
            return DarkCrystalProperty.GetValue();
        }
        set
        {
            if(value < 0)
            {
                value = 0;
            }

            DarkCrystalProperty.SetValue(value);
        }
    }

    private int _SeasonVSPoint;
    /// <summary>
    /// Every write to SeasonVSPoint also stores the value in this XInt; ValidSeasonVsPoint reads it
    /// back from the XInt, not from the plain field.
    /// </summary>
    private XInt __SeasonVSPoint = new XInt(0);

    public int VSPoint
    {
        get;
        set;
    }

    public int SeasonVSPoint
    {
        get
        {
            return _SeasonVSPoint;
        }
        set
        {
            _SeasonVSPoint = value;
            __SeasonVSPoint.Value = value;
        }
    }

    public int SeasonReward
    {
        get;
        set;
    }

    public int ValidSeasonVsPoint { get { return __SeasonVSPoint.Value; } }

    public string MissileGr
    {
        set
        {
            // The same serialized string is loaded into three weapon record managers.
            MissileGrRecordMgr.Inst.LoadWeapon(value);
            MissileRecordMgr.Inst.LoadWeapon(value);
            CannonRecordMgr.Inst.LoadWeapon(value);
        }
    }

    public string Reputation
    {
        set
        {
            ReputationManager.inst.LoadRecord(value);
        }
    }

    public string CompensationAndReward
    {
        set
        {
            CompensationAndRewardManager.inst.LoadRecord(value);
        }
    }

    public string OwnerPlanes
    {
        set
        {
            PlaneRecordMgr.inst.LoadOwnerPlanes(value);
        }
    }

    public string TestPlanes
    {
        set
        {
            PlaneRecordMgr.inst.LoadTestPlanes(value);
        }
    }

    public string HirePlanes
    {
        set
        {
            PlaneRecordMgr.inst.LoadHirePlanes(value);
        }
    }

    public int PVP1Count
    {
        get;
        set;
    }

    public int PVP1WinCount
    {
        get;
        set;
    }

    public int PVP2Count
    {
        get;
        set;
    }

    public int PVP2WinCount
    {
        get;
        set;
    }

    public int TotleFlyTime
    {
        get;
        set;
    }

    public int PVPFlyTime
    {
        get;
        set;
    }

    public int CareerFlyTime
    {
        get;
        set;
    }

    public int CritCount
    {
        get;
        set;
    }

    public int PVP1Kill
    {
        get;
        set;
    }

    public int PVP2Kill
    {
        get;
        set;
    }

    public int BossKill
    {
        get;
        set;
    }

    public int SurvivalKill
    {
        get;
        set;
    }
 
    public string OwnerEquipment
    {
        set
        { 
            EquipmentRecordMgr.Inst.LoadEquipmentRecord(value);
        }
    }

    public string OwnerTechnology
    {
        set
        {
            TechnologyRecordMgr.Inst.LoadTechnologyRecord(value);
        }
    }

    public string Achievements
    {
        set
        {
            AchievementManager.inst.LoadAchievements(value);
        }
    }

    public string Premiums
    {
        set
        {
            PremiumRecordMgr.Inst.LoadPremiumRecord(value);
        }
    }

    public string TaskBoss
    {
        set
        {
            // The four Task setters use one loader, keyed by game mode; the TaskClass setters
            // below do the same by race class.
            CareerRecordMgr.Inst.LoadRecord(GameModes.BOSS, value);
        }
    }

    public string TaskCannonOnly
    {
        set
        {
            CareerRecordMgr.Inst.LoadRecord(GameModes.CANNON_ONLY, value);
        }
    }

    public string TaskDuel
    {
        set
        {
            CareerRecordMgr.Inst.LoadRecord(GameModes.DUEL, value);
        }
    }

    public string TaskScuffle
    {
        set
        {
            CareerRecordMgr.Inst.LoadRecord(GameModes.SCUFFLE, value);
        }
    }

    public string TaskClassB
    {
        set
        {
            LevelRaceRecordMgr.Inst.LoadRecord(LevelRaceType.B, value);
        }
    }

    public string TaskClassA
    {
        set
        {
            LevelRaceRecordMgr.Inst.LoadRecord(LevelRaceType.A, value);
        }
    }

    public string TaskClassS
    {
        set
        {
            LevelRaceRecordMgr.Inst.LoadRecord(LevelRaceType.S, value);
        }
    }

    public string TaskClassX
    {
        set
        {
            LevelRaceRecordMgr.Inst.LoadRecord(LevelRaceType.X, value);            
        }
    }

    public string TaskLevelRaceX2
    {
        set
        {
            LevelRaceX2RecordMgr.Inst.LoadRecord(value);
        }
    }

    public string TaskWarship
    {
        set
        {
            NavalBattleRecordMgr.Inst.LoadRecord(value);
        }
    }

    public string WeekInfo
    {
        set
        {
            LevelRaceRecordMgr.Inst.LoadWeekInfo(value);
        }
    }

    public int SurvivalMaxWave
    {
        get;
        set;
    }

    public bool CanCreateEquipment()
    {
        // Creating equipment needs player level 4 or more.
        return Level >= 4;
    }

    public string TutorialStage
    {
        set
        {
            TutorialMgr.Inst.LoadRecordData(value);
        }
    }

    public string DailyBonus
    {
        set
        {
            BonusRecordMgr.Inst.LoadDailyRecordData(value);
        }
    }

    public void TakeSnapshot()
    {
        // Each record helper takes its own snapshot; this method only triggers them in turn.
        WeaponRecordHelper.TakeSnapshot();
        PremiumRecordMgr.Inst.TakeSnapshoot();
        PlaneUnlockedPage.TakeSnapshot();
    }

    public int ADShow
    { 
        get;
        set;
    }

    public int SharedPlane
    { 
        get;
        set;
    }

    public double ReceiveGiftATime
    { 
        get;
        set;
    }
    
    public double ReceiveGiftBTime
    { 
        get;
        set;
    }

    public int UseNewLeaderboard { get;set;}
    public string LastChangeYearMonth { get; set; }
    public int LastPurchasePackTime { get; set; }
    public int PurchasedStarterPack { get; set; }
    public int StartPackPushTime { get; set; }
    public double ReceiveAnniversaryBoundsTime { get; set; }

    public string Monthly
    {
        set
        {
            MonthlyManager.inst.Init(value);
        }
    }

    public int TeamId { get;set;}

    public string PvpBonusPkg
    {
        set
        {
            PvpBonusPkgRecordMgr.inst.LoadRecord(value);
        }
    }

    public string PSPPSuc
    {
        set
        {
            StorePushPlaneRecordMgr.Inst.OnPurchaseStorePlaneSuccess(value);
        }
    }

	public string LuaDebug
	{
		set
		{
			DataMgrSingleton<LuaScriptMgr>.Inst.DoString(value);			
		}
	}

    /// <summary>
    /// Only gold and diamonds are tracked here; any other cost type reads as 0 held.
    /// </summary>
    private int GetMoney(CostType type)
    {
        if (type == CostType.gold)
        {
            return Gold;
        }
        return type == CostType.diamond ? Diamond : 0;
    }

    /// <summary>
    /// Amounts of other cost types are ignored, so they cannot be added or taken.
    /// </summary>
    private void AddMoney(CostType type, int amount)
    {
        if (type == CostType.gold)
        {
            Gold += amount;
        }
        else if (type == CostType.diamond)
        {
            Diamond += amount;
        }
    }

    /// <summary>
    /// Whether the player can pay the cost; with useDiamond, a shortfall may be paid in diamonds at
    /// the store's exchange rate.
    /// </summary>
    public bool IsMoneyEnough(Cost cost, bool useDiamond)
    {
        // Enough when nothing is missing. Otherwise a shortfall is covered only when useDiamond is
        // set, the cost is not already in diamonds, and the player has the diamonds
        // CalDiamondForMissing asks for.
        Cost missing = MissingCost(cost);
        if (missing.CostValue == 0)
        {
            return true;
        }
        return useDiamond && missing.CostType != CostType.diamond && Diamond >= CalDiamondForMissing(missing);
    }

    /// <summary>
    /// How much of the cost the player lacks (0 when enough).
    /// </summary>
    public Cost MissingCost(Cost cost)
    {
        // For CostType.none the player is treated as holding exactly the cost, so the missing
        // amount is always 0 and such costs are always affordable.
        int have = cost.CostType == CostType.none ? cost.CostValue : GetMoney(cost.CostType);
        // Example: a 100 gold cost with 60 gold held gives a missing cost of 40 gold; with 150
        // held it gives 0.
        return new Cost(cost.CostType, Mathf.Max(cost.CostValue - have, 0));
    }

    /// <summary>
    /// Takes the cost; what the player lacks of it is taken in diamonds.
    /// </summary>
    public void ConsumeCost(Cost cost)
    {
        Cost missing = MissingCost(cost);
        // Takes the whole cost, and the setter clamps the total at zero. Example: 100 gold cost
        // with 60 held, so missing is 40 and this adds 40 - 100 = -60, leaving 0 gold. With enough
        // gold, missing is 0 and the full -100 is added.
        AddMoney(cost.CostType, missing.CostValue - cost.CostValue);
        if (missing.CostValue > 0)
        {
            // The shortfall is paid in diamonds, and no affordability check is made here; callers
            // use IsMoneyEnough first. For a diamond cost the shortfall is its own value, so the
            // clamp again stops at 0.
            Diamond -= CalDiamondForMissing(missing);
        }
    }

    public void Refund(Cost cost)
    {
        // Adds back the full cost value; costs of untracked types are ignored.
        AddMoney(cost.CostType, cost.CostValue);
    }

    /// <summary>
    /// The diamonds that buy the missing amount at the store's cheapest exchange from diamonds.
    /// </summary>
    public static int CalDiamondForMissing(Cost missing)
    {
        // A diamond shortfall is already in diamonds, and a zero or negative one needs none, so
        // these return the value clamped at 0.
        if (missing.CostType == CostType.diamond || missing.CostValue <= 0)
        {
            return Mathf.Max(missing.CostValue, 0);
        }
        // Stays int.MaxValue when no table rate turns diamonds into this type, so IsMoneyEnough
        // with useDiamond is then false.
        int best = int.MaxValue;
        foreach (ExchangeRateID id in System.Enum.GetValues(typeof(ExchangeRateID)))
        {
            TableTool.ExchangeRateData rate = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(id);
            if (rate != null && rate.fromType == CostType.diamond && rate.targetType == missing.CostType)
            {
                // Rounds up so the diamonds always buy at least the shortfall. Example: missing 40
                // gold at 1 diamond per 50 gold gives ceil(40 * 1 / 50) = ceil(0.8) = 1; the
                // smallest result over all matching rates wins.
                best = Mathf.Min(best, Mathf.CeilToInt((float)missing.CostValue * rate.fromAmount / rate.targetAmount));
            }
        }
        return best;
    }
}
