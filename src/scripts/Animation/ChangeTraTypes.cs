/// <summary>
/// none switches a channel off; HasInterval kinds replay a paused tween on a timer.
/// </summary>
public enum MoveType
{
    none,
    moveOnce,
    moveLoop,
    moveLoopHasInterval,
    localMoveOnce,
    localMoveLoop,
    localMoveLoopHasInterval
}

public enum RotateType
{
    none,
    rotateOnce,
    rotateLoop,
    rotateLoopHasInterval,
    localRotateOnce,
    localRotateLoop,
    localRotateLoopHasInterval
}

public enum ScaleType
{
    none,
    scaleOnce,
    scaleLoop,
    scaleLoopHasInterval
}
