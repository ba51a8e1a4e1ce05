using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One place for the graduation cutscene: its camera, the spots where students stand, and the
/// camera move.
/// </summary>
public class FinishSchoolAnimationPoint : MonoBehaviour
{
    public Camera targetCamera;
    public List<Transform> studentPosition = new List<Transform>();
    public FinishSchoolCameraTween cameraTween;
}

/// <summary>
/// Moves this object (the cutscene camera) to the end pose over the duration.
/// </summary>
public class FinishSchoolCameraTween : MonoBehaviour
{
    public Transform endPose;
    public float duration = 3f;

    public void Play(Action onEnd)
    {
        enabled = true;
        transform.DORotate(endPose.eulerAngles, duration);
        transform.DOMove(endPose.position, duration).OnComplete(() => { onEnd(); });
    }
}
