/*
 * Player character whose FixedUpdate either steers toward an AutoMove target until a time estimate
 * runs out, or turns joystick input, mapped through the camera, into rotation and rigidbody
 * movement with run or idle clips. Carrying is delegated to a PickerCore, and each successful pick
 * or drop refreshes the main window and plays sound and haptics. Speed and capacity come from
 * actor row 1001 and the player level. A timed speed buff adds speed and stays registered on the
 * Update message until it expires. Init must run before movement or picking, since it fetches the
 * rigidbody and builds the layer masks and pick tween.
 */
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class PlayerController : MonoBehaviour, IPicker
{
    [SerializeField] private float m_MoveSpeed = 5;

    [SerializeField] private float m_RotateSpeed = 180;

    [SerializeField] public float m_PlayerRadius = 0.5f;


    [SerializeField] public Joystick m_Joystick;

    [SerializeField] private AnimationMotor m_Anim;

    [SerializeField] private CameraController m_CameraCtrl;

    /// <summary>
    /// Layers the ground probe accepts as walkable; Init fills it with Floor only.
    /// </summary>
    private HashSet<int> m_CanMoveLayerIdxMap;

    /// <summary>
    /// Raycast mask of Floor and Default; Default hits stop the probe but are then rejected as not
    /// walkable.
    /// </summary>
    private int interactiveLayerMask;
    
    public PickerCore pick;

    public float targetScale = 1.2f;

    public float pickTweenDuration = 0.2f;

    private DG.Tweening.Tweener pickTweener;

    public Transform body;

    public AnimationCurve pickCurve;

    public bool unscaleTimeScale;

    public Rigidbody rigidbody;

    public Vector3 guideArrowOffset = Vector3.up * 2;

    public float jumpForce = 2;

    public void Init()
    {
        orgSpeed = m_MoveSpeed;
        rigidbody = GetComponent<Rigidbody>();
        m_CanMoveLayerIdxMap = new HashSet<int>();
        m_CanMoveLayerIdxMap.Add(LayerMask.NameToLayer("Floor"));
        // Shift binds tighter than |, so this sets both layer bits.
        interactiveLayerMask = 1 << LayerMask.NameToLayer("Floor") | 1 << LayerMask.NameToLayer("Default");

        pick.Initialize();
        // One reusable scale tween, left paused and not auto-killed so Pick can rewind and replay
        // it on every pickup.
        pickTweener = body.DOScale(Vector3.one * targetScale, pickTweenDuration);
        pickTweener.SetEase(pickCurve);
        pickTweener.Pause();
        pickTweener.SetAutoKill(false);
        
        LoadInfo(Singleton<PlayerDataManager>.instance.PlayerData.lv);
        UGUICommon.setGameObjEnable(buffSfx, false);
    }

    internal void ApplyUpgrade(int resultLv)
    {
        LoadInfo(resultLv);
        var dict = DictionaryPool<string, object>.Get();
        dict.Add("buffname", "玩家");
        dict.Add("levelup", resultLv);
        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", dict);
        DictionaryPool<string, object>.Release(dict);
    }

    
    private void LoadInfo(int resultLv)
    {
        // Actor row 1001 holds the player's stats; if it is missing, speed and capacity keep their
        // serialized values.
        if (RefData.ActorTable.ContainsKey(1001))
        {
            RefData.Actor actor = RefData.ActorTable.ActorsByKey(1001);
            var tempLv = resultLv - 1;
            // Stats are in hundredths and upgrades are indexed by lv-1: at level 3 with MoveSpeed
            // 500 and SpeedUp(2) 50, speed is 5.5; level 0 uses the base values alone. orgSpeed is
            // written too, so buff removal restores this value.
            m_MoveSpeed = orgSpeed = actor.MoveSpeed / 100f + (resultLv == 0 ? 0 : (actor.SpeedUp(tempLv) / 100f));
            pick.maxCount = actor.Capacity + (resultLv == 0 ? 0 : actor.CapacityAdd(tempLv));
        }
    }

    private void FixedUpdate()
    {
        // Auto movement takes over completely, skipping joystick handling and its animation
        // update.
        if (m_Auto)
        {
            AutoMoveUpdate();
            return;
        }

        if (!m_Joystick)
        {
            return;
        }

        UpdateAnimation();

        if (!m_CameraCtrl)
        {
            return;
        }

        // Input within 0.001 on each axis leaves the player in place with its current facing.
        if (Vector3Equals(m_Joystick.inputVector, Vector3.zero))
        {
            return;
        }

        // fixedUnscaledDeltaTime keeps movement at full rate when Time.timeScale is lowered or
        // zero.
        float deltaTime = unscaleTimeScale ? Time.fixedUnscaledDeltaTime : Time.fixedDeltaTime;

        // 根据摄像机当前的朝向，确定玩家的移动方向
        var moveVelocity = m_CameraCtrl.GetMoveVector(m_Joystick.inputVector);

        var targetRotation = Quaternion.LookRotation(moveVelocity.normalized, Vector3.up);

        // 确定角色朝向
        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, m_RotateSpeed * deltaTime);

        // Speed is in units per second: at speed 5 with a 0.02s step, a camera vector of length 1
        // moves 0.1 units per physics step.
        moveVelocity *= m_MoveSpeed * deltaTime;
        rigidbody.MovePosition(transform.position + moveVelocity);
    }

    private void UpdateAnimation()
    {
        // A squared magnitude above 0.1 means a stick deflection of about 0.32 or more counts as
        // running.
        if (m_Joystick.inputVector.sqrMagnitude > 0.1f)
        {
            m_Anim.PlayAnimation(m_Anim.run);
        }
        else
        {
            m_Anim.PlayAnimation(m_Anim.idle);
        }
    }

    /// <summary>
    /// 检测玩家是否可以移动
    /// </summary>
    public bool IsPlayerCanMove(Vector3 moveVelocity)
    {
        // Probes one player radius ahead plus a small look-ahead, casting down from 2 units up
        // over 5 units. The move is allowed only if the first non-trigger hit is on a walkable
        // layer; no ground at all counts as blocked.
        Vector3 lookAhead = moveVelocity * Time.deltaTime * 0.1f;
        Vector3 origin = transform.position + moveVelocity.normalized * m_PlayerRadius + lookAhead;

        origin.y += 2;
        RaycastHit hit;

        if (Physics.Raycast(origin, Vector3.down, out hit, 5, interactiveLayerMask, QueryTriggerInteraction.Ignore))
        {
            int layerIdx = hit.collider.gameObject.layer;
            if (m_CanMoveLayerIdxMap.Contains(layerIdx))
            {
                return true;
            }
        }

        return false;
    }

    private int offsetAngle;
    private const int predictAngle = 80;
    private int leftAngle;
    private int rightAngle;
    private Vector3 tempVelocity;
    private Vector3 targetVelocity;

    /// <summary>
    /// 玩家贴边走，返回贴边走的速度
    /// </summary>
    public Vector3 AlongTheEdge(Vector3 velocity)
    {
        // Tries the velocity turned 80 degrees one way, then the other way, and returns zero if
        // both are blocked.
        offsetAngle = predictAngle;
        tempVelocity = Quaternion.AngleAxis(offsetAngle, Vector3.up) * velocity;
        if (IsPlayerCanMove(tempVelocity))
        {
            leftAngle = 0;
            rightAngle = offsetAngle;
        }
        else
        {
            offsetAngle *= -1;
            tempVelocity = Quaternion.AngleAxis(offsetAngle, Vector3.up) * velocity;

            if (IsPlayerCanMove(tempVelocity))
            {
                leftAngle = offsetAngle;
                rightAngle = 0;
            }
            else
            {
                return Vector3.zero;
            }
        }

        targetVelocity = tempVelocity;
        // Bisects between straight ahead and the open 80-degree turn until the bracket is 5
        // degrees or narrower, keeping the last passing direction. An open +80 tries 40, then 20
        // or 60, closing in on the smallest open turn.
        while (rightAngle - leftAngle > 5)
        {
            offsetAngle = (leftAngle + rightAngle) / 2;
            tempVelocity = Quaternion.AngleAxis(offsetAngle, Vector3.up) * velocity;
            if (IsPlayerCanMove(tempVelocity))
            {
                if (offsetAngle > 0)
                {
                    rightAngle = offsetAngle;
                }
                else
                {
                    leftAngle = offsetAngle;
                }

                targetVelocity = tempVelocity;
            }
            else
            {
                if (offsetAngle > 0)
                {
                    leftAngle = offsetAngle;
                }
                else
                {
                    rightAngle = offsetAngle;
                }
            }
        }

        // Scales speed by the last tried angle over 70 degrees: at 20 degrees the factor is
        // 1-20/70, about 0.71, and 70 or more gives zero.
        var finalOffset = Mathf.Max(0, 1 - (Mathf.Abs(offsetAngle) / (float)(predictAngle - 10)));
        targetVelocity *= finalOffset;

        return targetVelocity;
    }

    private bool Vector3Equals(Vector3 v1, Vector3 v2)
    {
        return FloatEquals(v1.x, v2.x) && FloatEquals(v1.y, v2.y) && FloatEquals(v1.z, v2.z);
    }

    private bool FloatEquals(float f1, float f2)
    {
        // Tolerance of 0.001 per component absorbs tiny joystick noise around zero.
        return Mathf.Abs(f1 - f2) < 0.001f;
    }

    internal bool HaveRawMat()
    {
        // Raw material is whichever food id the general table names as FoodRawMat.
        return pick.HaveSpecifyFood(RefData.GeneralTable.Instance.FoodRawMat);
    }


    public bool AlreadyFull()
    {
        return pick.AlreadFull();
    }

    public void Pick(GameItem item)
    {
        pick.Pick(item);
        UIBase<GUIMonoMain, GUIWndMain>.instance.RefreshPick(this.pick);

        if (pickTweener != null)
        {
            // Rewinding first restarts the scale pop from its start even if the previous one is
            // still running.
            pickTweener.Rewind(true);
        }
        pickTweener?.Play();

        Singleton<AudioMgr>.instance.PlaySound(SfxType.Pick);
        
        VibratorCtrl.Vibrator(HapticTypes.MediumImpact);
    }

    public bool PutDown(int itemId, out GameItem item)
    {
        var result = pick.PutDown(itemId, out item);
        if (result != false)
        {
            UIBase<GUIMonoMain, GUIWndMain>.instance.RefreshPick(pick);
            Singleton<AudioMgr>.instance.PlaySound(SfxType.Drop);
            VibratorCtrl.Vibrator(HapticTypes.MediumImpact);
        }

        return result;
    }

    public int GetSpecifyFoodCount(int itemId)
    {
        return pick.GetCount(itemId);
    }

    public bool HaveSpecifyFood(int foodId)
    {
        return pick.HaveSpecifyFood(foodId);
    }


    public void Discard()
    {
        pick.Discard();
        UIBase<GUIMonoMain, GUIWndMain>.instance.RefreshPick(pick);
    }

    public bool DiscardOne(out GameItem item)
    {
        bool result = pick.DiscardOne(out item);
        if (result != false)
        {
            UIBase<GUIMonoMain, GUIWndMain>.instance.RefreshPick(pick);
            Singleton<AudioMgr>.instance.PlaySound(SfxType.Drop);
        }

        return result;
    }

    private Vector3 m_TargetPosition;
    private bool m_Auto = false;
    private float m_AutoTimer = 0;
    private float m_AutoDuration = 0;
    private System.Action m_OnAutoArrive;

    public void AutoMove(Vector3 pos, System.Action onAutoArrive)
    {
        m_Auto = true;
        m_TargetPosition = pos;
        // Arrival is decided by time rather than position: straight-line distance over current
        // speed, so 10 units at speed 5 gives 2 seconds.
        m_AutoDuration = Vector3.Distance(this.transform.position, pos) / m_MoveSpeed;
        m_AutoTimer = 0;
        m_OnAutoArrive = onAutoArrive;
    }

    private void AutoMoveUpdate()
    {
        float deltaTime = unscaleTimeScale ? Time.fixedUnscaledDeltaTime : Time.fixedDeltaTime;
        var dir = m_TargetPosition - transform.position;
        dir.y = 0;
        dir = dir.normalized;
        var targetRotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
        transform.rotation =
            Quaternion.RotateTowards(transform.rotation, targetRotation, m_RotateSpeed * deltaTime);
        dir *= m_MoveSpeed * deltaTime;
        rigidbody.MovePosition(transform.position + dir);
        m_Anim.PlayAnimation(m_Anim.run);

        m_AutoTimer += Time.fixedDeltaTime;
        if (m_AutoTimer > m_AutoDuration)
        {
            m_Anim.PlayAnimation(m_Anim.idle);
            m_Auto = false;
            m_OnAutoArrive?.Invoke();
            // Cleared after invoking, so each AutoMove callback runs at most once.
            m_OnAutoArrive = null;
        }
    }

    /// <summary>
    /// Speed without the buff; LoadInfo sets it and RemoveMoveSpeedBuff restores it.
    /// </summary>
    private float orgSpeed = 0;

    public GameObject buffSfx;

    public float buffSpeedUp = 2;

    public float buffDuration = 120;

    private float buffEndTimeStamp;

    public float buffRestTime
    {
        // Negative once the buff has ended; measured in scaled game time.
        get { return buffEndTimeStamp - Time.time; }
    }

    public void AddMoveSpeedBuff()
    {
        // Each call adds buffSpeedUp again and moves the end time to now plus buffDuration, so
        // calls stack speed.
        m_MoveSpeed += buffSpeedUp;
        buffEndTimeStamp = Time.time + buffDuration;
        MsgSend.RegisterMsg(MsgType.Update, UpdateBuff);
        UIBase<GUIMonoMain, GUIWndMain>.instance.ShowBuff(true);
        UGUICommon.setGameObjEnable(buffSfx, true);
    }

    public void RemoveMoveSpeedBuff()
    {
        m_MoveSpeed = orgSpeed;
        MsgSend.UnregisterMsg(MsgType.Update, UpdateBuff);
        UIBase<GUIMonoMain, GUIWndMain>.instance.ShowBuff(false);
        UGUICommon.setGameObjEnable(buffSfx, false);
    }

    public void UpdateBuff()
    {
        // Checked on each Update message; expiry restores orgSpeed, removing every stacked bonus
        // at once.
        if (Time.time > buffEndTimeStamp)
        {
            RemoveMoveSpeedBuff();
        }
    }
}
