/*
 * Positions a HUD marker over a world target and shows that target's frame, name, health bar and
 * lock indicator. InitTarget must run first. It finds and caches HUDPanel and HUDCamera by name,
 * reparents the marker, picks a frame from the specific type and side, and picks the lockable
 * frame whose LockRectMove the lock calls drive. Each LateUpdate projects the target through the
 * CameraManager's current camera into screen space and back out through the HUD camera. When the
 * marker is hidden or no camera exists, it is parked far off-screen rather than disabled.
 */
using UnityEngine;

public class TargetRect : MonoBehaviour 
{
    #region Unity message
    private Transform targetRectTransform;
    private Transform targetTransform;
    private Camera HUDCamera_camera;
    private Vector3 screenPosition;
    /// <summary>
    /// Parking spot far below the screen, used instead of deactivating the object.
    /// </summary>
    private static readonly Vector3 INVISIABLE_POS = new Vector3(0, -200000, 0);

    public UILabel aliasText;
    public UISlider bloodBar;
    public UISprite rankIcon;
    public GameObject lockRect;
    LockRectMove lockRectMove;

    private GameObject HUDPanel;
    public GameObject rectNormal;
    public GameObject rectBoss;
    public GameObject rectFriend;
    public GameObject rectBattery;
    public UISprite bloodForeSprite;

    SpecificType specificType;
    /// <summary>
    /// When false, every LateUpdate moves the marker to INVISIABLE_POS.
    /// </summary>
    bool visiable = true;

    private static readonly Vector3 bloodBarPosDefault = new Vector3(0, -52, 0);
    /// <summary>
    /// Boss markers put the health bar 16 units lower than the default.
    /// </summary>
    private static readonly Vector3 bloodBarPosBoss = new Vector3(0, -68, 0);

    public Color coopColor;
    public Color oppoColor;

    public GameObject scoreBoxObj;
    public UILabel scoreText;

    void Awake()
    {
        // Any value set in the inspector is discarded; InitTarget chooses lockRect.
        lockRect = null;
        lockRectMove = null;
    }

    void Init()
    {
        // The lookups are by name and run only while the cached field is null.
        if (HUDPanel == null)
        {
            HUDPanel = GameObject.Find("HUDPanel");
            if (HUDPanel != null)
            {
                transform.parent = HUDPanel.transform;
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        if (HUDCamera_camera == null)
        {
            GameObject HUDCamera_obj = GameObject.Find("HUDCamera");
            if (HUDCamera_obj != null)
            {
                HUDCamera_camera = HUDCamera_obj.camera;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Until Start runs, targetRectTransform is null, and the visible branch of
        // UpdateTargetRect skips positioning.
        targetRectTransform = transform;
    }
    void LateUpdate()
    {
        UpdateTargetRect();
    }

    public void InitTarget(Transform tgtTrans, PlayerType playerType, bool isTarget, string alias, SpecificType specifictype, UnitType unitType)
    {
        Init();

        targetTransform = tgtTrans;
        specificType = specifictype;

        visiable = true;

        SetAlias(alias);

        // The battery frame, bar position and score box are reset so a reused marker keeps no
        // earlier state.
        rectBattery.SetActive(false);
        bloodBar.transform.localPosition = bloodBarPosDefault;

        scoreBoxObj.gameObject.SetActive(false);
        // Boss enemies get the boss frame and rank icon. Friendly bosses get the friend frame.
        // Batteries get the battery frame. Other enemies get the normal frame, and other friends
        // the friend frame. Only friendly targets end with no lockRect.
        if (specificType == SpecificType.BossPlanes)
        {
            if (playerType == PlayerType.Enemy)
            {
                rankIcon.gameObject.SetActive(true);

                rectBoss.SetActive(true);
                rectNormal.SetActive(false);
                rectFriend.SetActive(false);

                lockRect = rectBoss;
            }
            else
            {
                rankIcon.gameObject.SetActive(false);

                rectBoss.SetActive(false);
                rectNormal.SetActive(false);
                rectFriend.SetActive(true);

                lockRect = null;
            }

            bloodBar.transform.localPosition = bloodBarPosBoss;
        }
        else if (specificType == SpecificType.CannonBattery || specificType == SpecificType.MissileBattery)
        {
            rectBattery.SetActive(true);
            lockRect = rectBattery;
            rankIcon.gameObject.SetActive(false);

            rectBoss.SetActive(false);
            rectNormal.SetActive(false);
            rectFriend.SetActive(false);
        }
        else
        {
            
            rankIcon.gameObject.SetActive(false);

            if (playerType == PlayerType.Enemy)
            {
                rectBoss.SetActive(false);
                rectNormal.SetActive(true);
                rectFriend.SetActive(false);

                lockRect = rectNormal;
            }
            else
            {
                rectBoss.SetActive(false);
                rectNormal.SetActive(false);
                rectFriend.SetActive(true);

                lockRect = null;
            }
        }

        // With no lockRect, lockRectMove stays null and Locking, Locked and UnLock do nothing.
        lockRectMove = null;
        if (lockRect != null)
        {
            NGUITools.SetActive(lockRect, true);
            lockRectMove = lockRect.GetComponentInChildren<LockRectMove>();
        }

        // Plane types keep the given alias, except in the tutorial, where a localized "EnemyPlane"
        // text replaces it. Every other type shows no name.
        if (specificType == SpecificType.RobotPlanes || specificType == SpecificType.BossPlanes || specificType == SpecificType.Player
            || specificType == SpecificType.LevelRacePlane || specificType == SpecificType.LevelRaceX2Plane
			|| specificType == SpecificType.AWEnemyPlane || specificType == SpecificType.AWPartnerPlane)
        {
            if(MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.TUTORIAL)
            {
                SetAlias(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnemyPlane"));
            }
        }
        else
        {
            SetAlias(string.Empty);
        }

        // Batteries and enemy planes of the AW type show no health bar.
        if (specificType == SpecificType.CannonBattery || specificType == SpecificType.MissileBattery || specificType == SpecificType.AWEnemyPlane)
        {
            bloodBar.gameObject.SetActive(false);
        }
        else
        {
            bloodBar.gameObject.SetActive(true);

            // Enemies get the HP_oppo fill sprite, everyone else HP_coop.
            if (playerType == PlayerType.Enemy)
            {
                bloodForeSprite.spriteName = "HP_oppo";
            }
            else
            {
                bloodForeSprite.spriteName = "HP_coop";
            }
        }

        // The lock indicator starts hidden.
        UnLock();
    }

    public void DisplayAiBindScore(int aiBindScore)
    {
        // A score of zero or less leaves the box as it is, which is hidden after InitTarget.
        if (aiBindScore > 0)
        {
            scoreBoxObj.SetActive(true);
            scoreText.text = aiBindScore.ToString();
        }
    }

    public void UpdateTargetRect()
    {
        if (visiable)
        {
            if (targetRectTransform && targetTransform)
            {
                if (MonoBehaviourSingleton<CameraManager>.Exist() && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)
                {
                    screenPosition = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToScreenPoint(targetTransform.position);

                    // WorldToScreenPoint gives depth in z, positive in front of the camera. Depth
                    // is clamped to ±10 so the HUD projection uses a constant plane; a target 500
                    // units ahead gets z = 10.
                    if (screenPosition.z > 0)
                    {
                        screenPosition.z = 10;
                    }
                    else
                    {
                        screenPosition.z = -10;
                    }

                    // HUDPanel's local offset is added after converting back through the HUD
                    // camera.
                    targetRectTransform.position = HUDCamera_camera.ScreenToWorldPoint(screenPosition) + HUDPanel.transform.localPosition;
                }
                else
                {
                    targetRectTransform.position = INVISIABLE_POS;
                }
            }
        }
        else
        {
            targetRectTransform.position = INVISIABLE_POS;
        }

    }

    
    #endregion

    #region Public method
    public void SetVisiable(bool visiable)
    {
        this.visiable = visiable;
    }

    public void SetBlood(float blood)
    {
        // UISlider's value is a fraction from 0 to 1, so callers pass remaining HP as a ratio.
        bloodBar.value = blood;
    }
    public void SetAlias(string alias)
    {
        aliasText.text = alias;
    }

    public void Locking(float distance, float time)
    {
        if(lockRectMove != null)
        {
            lockRectMove.gameObject.SetActive(true);
            // Shows the lock indicator and starts its move using the given distance and time.
            lockRectMove.StartMove(distance, time);
        }
    }

    public void UnLock()
    {
        if (lockRectMove != null)
        {
            lockRectMove.gameObject.SetActive(false);
        }
    }

    public void Locked()
    {
        if (lockRectMove != null)
        {
            lockRectMove.gameObject.SetActive(true);
            // The sound plays only for lockable targets.
            UnitsAudioHelper.PlayeUIClip("MissileLocked");
        }
    }

    #endregion
}
