/*
 * Drives a configurable move, rotate and scale animation on this object's transform using DOTween.
 * Awake first normalises the Inspector settings in calculateTime, then derives the length of each
 * animation and the longest of them. ChangeTraMethod starts each configured axis after its own
 * start delay by invoking MoveMethod, RotateMethod or ScaleMethod by name. Each of those picks a
 * world or local, one-shot or looping tween from its type enum. The interval variants keep one
 * paused tween alive and replay it on an InvokeRepeating timer, pausing it again after each
 * segment.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeTra : MonoBehaviour
{
    /// <summary>
    /// Always overwritten in calculateTime: start delay plus (segment time + interval) times loop
    /// count.
    /// </summary>
    public float totalMoveTime;
       
    public float totalRotateTime;

    public float totalScaleTime;

    /// <summary>
    /// Longest of the three totals, set in Awake after calculateTime has filled them.
    /// </summary>
    public float maxTime;

    #region 移动参数
    public MoveType moveType;//移动类型

    private Vector3 nowMovePosition;//当前物体在世界坐标系下的位置

    /// <summary>
    /// Only assigned in the interval branches of MoveMethod; MoveLoopHasIntervalMethod and
    /// StopMoveTweener depend on it being set there first.
    /// </summary>
    private Tweener moveTweener;//移动动画提供

    private Vector3 nowLocalMovePosition;//当前物体在局部坐标系下的位置

    private bool isMoveRutern;

    /// <summary>
    /// Counts calls of MoveLoopHasIntervalMethod; only ever incremented, so it is not reset between
    /// runs.
    /// </summary>
    private int nowMoveLoopTimes = 0;

    public float moveX;

    public float moveY;

    public float moveZ;

    public float moveTime;//移动时间

    public LoopType moveLoopType;

    /// <summary>
    /// calculateTime forces this to 1 for the once types and 0 for none.
    /// </summary>
    public int moveLoopTimes;//移动循环次数

    public float moveLoopIntervalTime;//移动循环间隔时间

    public float moveStartTime;//移动开始时间
    #endregion

    #region 移动类型
    public Ease moveEase;
    #endregion

    #region 旋转参数
    public RotateType rotateType;

    private Vector3 nowRotatePosition;

    private Tweener rotateTweener;

    private Quaternion nowLocalRotatePosition;

    private bool isRotateRutern;

    private int nowRotateLoopTimes = 0;

    public float rotateX;

    public float rotateY;

    public float rotateZ;

    public float rotateTime;//旋转时间

    public LoopType rotateLoopType;

    public int rotateLoopTimes;//旋转循环次数

    public float rotateLoopIntervalTime;//旋转循环间隔时间

    public float rotateStartTime;//旋转开始时间
    #endregion

    #region 旋转类型
    public Ease rotateEase;
    #endregion

    #region 缩放参数
    public ScaleType scaleType;

    private Vector3 nowScalePosition;

    private Tweener scaleTweener;

    private bool isScaleRutern;

    private int nowScaleLoopTimes = 0;

    public float scaleX;

    public float scaleY;

    public float scaleZ;

    public float scaleTime;//缩放时间

    public LoopType scaleLoopType;

    public int scaleLoopTimes;//缩放循环次数

    public float scaleStartTime;//缩放开始时间

    public float scaleLoopIntervalTime;//缩放循环间隔时间
    #endregion

    #region 缩放类型
    public Ease scaleEase;
    #endregion

    /// <summary>
    /// calculateTime must run first because it writes the three totals compared here.
    /// </summary>
    void Awake()
    {
        calculateTime();
        maxTime = Mathf.Max(totalMoveTime, totalRotateTime, totalScaleTime);
    }

    /// <summary>
    /// The three axes are scheduled independently, so move, rotate and scale can overlap; an axis
    /// whose type is none is skipped entirely.
    /// </summary>
    public void ChangeTraMethod()
    {
        if (moveType != MoveType.none)
        {
            // Invoked by method name, so renaming MoveMethod silently stops the move from running.
            Invoke("MoveMethod", moveStartTime);
        }

        if (rotateType != RotateType.none)
        {
            Invoke("RotateMethod", rotateStartTime);
        }

        if (scaleType != ScaleType.none)
        {
            Invoke("ScaleMethod", scaleStartTime);
        }
    }

    #region 移动选择
    /// <summary>
    /// Targets are absolute positions built from moveX/moveY/moveZ, not offsets from the current
    /// position.
    /// </summary>
    public void MoveMethod()
    {
        if (moveType == MoveType.moveOnce)
        {
            transform.DOMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase);

        }
        else if (moveType == MoveType.moveLoop)
        {
            transform.DOMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase).SetLoops(moveLoopTimes, moveLoopType);
        }
        else if (moveType == MoveType.moveLoopHasInterval)
        {
            // Built paused and with auto-kill off so the same tween survives between plays and can
            // be resumed by each timer tick.
            moveTweener = transform.DOMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase).SetLoops(moveLoopTimes, moveLoopType);
            moveTweener.Pause();
            moveTweener.SetAutoKill(false);
            // Zero delay makes the first play immediate; for moveTime 1 and interval 0.5 the ticks
            // land at 0, 1.5, 3 seconds and so on.
            InvokeRepeating("MoveLoopHasIntervalMethod", 0, moveLoopIntervalTime + moveTime);
        }
        else if(moveType == MoveType.localMoveOnce)
        {
            transform.DOLocalMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase);

        }
        else if (moveType == MoveType.localMoveLoop)
        {
            transform.DOLocalMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase).SetLoops(moveLoopTimes, moveLoopType);
        }
        else if (moveType == MoveType.localMoveLoopHasInterval)
        {
            moveTweener = transform.DOLocalMove(new Vector3(moveX, moveY, moveZ), moveTime).SetEase(moveEase).SetLoops(moveLoopTimes, moveLoopType);
            moveTweener.Pause();
            moveTweener.SetAutoKill(false);
            InvokeRepeating("MoveLoopHasIntervalMethod", 0, moveLoopIntervalTime + moveTime);
        }
    }
    #endregion

    #region 旋转选择
    /// <summary>
    /// FastBeyond360 lets the given angles exceed 360 degrees, so a value like 720 turns the object
    /// twice instead of taking the shortest path.
    /// </summary>
    public void RotateMethod()
    {
        if (rotateType == RotateType.rotateOnce)
        {
            transform.DORotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase);

        }
        else if (rotateType == RotateType.rotateLoop)
        {
            transform.DORotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase).SetLoops(rotateLoopTimes, rotateLoopType);
        }
        else if (rotateType == RotateType.rotateLoopHasInterval)
        {
            rotateTweener = transform.DORotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase).SetLoops(rotateLoopTimes, rotateLoopType);
            rotateTweener.Pause();
            rotateTweener.SetAutoKill(false);
            // Same timer pattern as the move interval case: period is rotateLoopIntervalTime plus
            // rotateTime.
            InvokeRepeating("RotateLoopHasIntervalMethod", 0, rotateLoopIntervalTime + rotateTime);
        }
        else if (rotateType == RotateType.localRotateOnce)
        {
            transform.DOLocalRotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase);

        }
        else if (rotateType == RotateType.localRotateLoop)
        {
            transform.DOLocalRotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase).SetLoops(rotateLoopTimes, rotateLoopType);
        }
        else if (rotateType == RotateType.localRotateLoopHasInterval)
        {
            rotateTweener = transform.DOLocalRotate(new Vector3(rotateX, rotateY, rotateZ), rotateTime, RotateMode.FastBeyond360).SetEase(rotateEase).SetLoops(rotateLoopTimes, rotateLoopType);
            rotateTweener.Pause();
            rotateTweener.SetAutoKill(false);
            InvokeRepeating("RotateLoopHasIntervalMethod", 0, rotateLoopIntervalTime + rotateTime);
        }
    }
    #endregion

    #region 缩放选择
    /// <summary>
    /// Scale has no local variants; DOScale always works on localScale.
    /// </summary>
    public void ScaleMethod()
    {
        if (scaleType == ScaleType.scaleOnce)
        {
            transform.DOScale(new Vector3(scaleX, scaleY, scaleZ), scaleTime).SetEase(scaleEase);
        }
        else if (scaleType == ScaleType.scaleLoop)
        {
            transform.DOScale(new Vector3(scaleX, scaleY, scaleZ), scaleTime).SetEase(scaleEase).SetLoops(scaleLoopTimes, scaleLoopType);
        }
        else if (scaleType == ScaleType.scaleLoopHasInterval)
        {
            scaleTweener = transform.DOScale(new Vector3(scaleX, scaleY, scaleZ), scaleTime).SetEase(scaleEase).SetLoops(scaleLoopTimes, scaleLoopType);
            scaleTweener.Pause();
            scaleTweener.SetAutoKill(false);
            // Same timer pattern as move and rotate, with period scaleLoopIntervalTime plus
            // scaleTime.
            InvokeRepeating("ScaleLoopHasIntervalMethod", 0, scaleLoopIntervalTime + scaleTime);
        }
    }
    #endregion

    #region 间隔重复方法
    /// <summary>
    /// Each tick resumes the tween for one segment and schedules StopMoveTweener to pause it after
    /// moveTime.
    /// </summary>
    private void MoveLoopHasIntervalMethod()
    {
        moveTweener.Play();
        Invoke("StopMoveTweener", moveTime);
        nowMoveLoopTimes += 1;
        // With moveLoopTimes 2 the ticks run with counter 1, 2, 3 and the third cancels the
        // repeat, so the method runs moveLoopTimes + 1 times.
        if (nowMoveLoopTimes >= moveLoopTimes + 1)
        {
            CancelInvoke("MoveLoopHasIntervalMethod");
        }
    }

    private void RotateLoopHasIntervalMethod()
    {
        rotateTweener.Play();
        Invoke("StopRotateTweener", rotateTime);
        nowRotateLoopTimes += 1;
        if (nowRotateLoopTimes >= rotateLoopTimes + 1)
        {
            CancelInvoke("RotateLoopHasIntervalMethod");
        }
    }

    /// <summary>
    /// Incrementing before scheduling the stop differs from the move and rotate order but has the
    /// same effect within one call.
    /// </summary>
    private void ScaleLoopHasIntervalMethod()
    {
        scaleTweener.Play();
        nowScaleLoopTimes += 1;
        Invoke("StopScaleTweener", scaleTime);
        if (nowScaleLoopTimes >= scaleLoopTimes + 1)
        {
            CancelInvoke("ScaleLoopHasIntervalMethod");
        }
    }
    #endregion

    #region 时间计算
    /// <summary>
    /// Clears values that do not apply to the chosen type so that the totals below stay meaningful.
    /// </summary>
    private void calculateTime()
    {
        if (moveType == MoveType.none)
        {
            moveLoopTimes = 0;
            moveStartTime = 0;
        }
        else if (moveType == MoveType.localMoveOnce || moveType == MoveType.moveOnce)
        {
            // A one-shot plays exactly one segment with no gap, so its total is just start delay
            // plus moveTime.
            moveLoopTimes = 1;
            moveLoopIntervalTime = 0;
        }
        else if (moveType == MoveType.localMoveLoop || moveType == MoveType.moveLoop)
        {
            // Plain loops run back to back through SetLoops, so no interval is counted.
            moveLoopIntervalTime = 0;
        }

        if (rotateType == RotateType.none)
        {
            rotateLoopTimes = 0;
            rotateStartTime = 0;
        }
        else if (rotateType == RotateType.localRotateOnce || rotateType == RotateType.rotateOnce)
        {
            rotateLoopTimes = 1;
            rotateLoopIntervalTime = 0;
        }
        else if (rotateType == RotateType.rotateLoop || rotateType == RotateType.localRotateLoop)
        {
            rotateLoopIntervalTime = 0;
        }

        if (scaleType == ScaleType.none)
        {
            scaleLoopTimes = 0;
            scaleStartTime = 0;
        }
        else if (scaleType == ScaleType.scaleOnce)
        {
            scaleLoopTimes = 1;
            scaleLoopIntervalTime = 0;
        }
        else if (scaleType == ScaleType.scaleLoop)
        {
            scaleLoopIntervalTime = 0;
        }

        // For start 1, moveTime 2, interval 0.5 and 3 loops this gives 1 + 2.5 * 3 = 8.5 seconds;
        // none gives 0.
        totalMoveTime = moveStartTime + (moveTime + moveLoopIntervalTime) * moveLoopTimes;
        totalRotateTime = rotateStartTime + (rotateTime + rotateLoopIntervalTime) * rotateLoopTimes;
        totalScaleTime = scaleStartTime + (scaleTime + scaleLoopIntervalTime) * scaleLoopTimes;
    }

    #endregion

    private void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name from MoveLoopHasIntervalMethod after moveTime; pausing rather than killing
    /// keeps the tween for the next tick.
    /// </summary>
    private void StopMoveTweener()
    {
        moveTweener.Pause();
    }

    private void StopRotateTweener()
    {
        rotateTweener.Pause();
    }

    private void StopScaleTweener()
    {
        scaleTweener.Pause();
    }
}
