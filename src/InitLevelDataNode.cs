/*
 * A mission node whose start plays the graduation scene and whose end completes the mission.
 * MissionStart calls PlaySchoolAnim, which shows the UIControl tween, takes car control away and
 * passes two callbacks to PlayBlackEffect: one plays the FinishSchool scene nearest this node with
 * FinishEvent as its end callback, the other is PlayEvent. FinishEvent gives car control back,
 * hides the tween, resets time and completes the mission.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 初始化的关卡数据动画
/// </summary>
public class InitLevelDataNode : MissionNode
{
    /// <summary>
    /// 预知点
    /// </summary>
    public List<Vector3> upPosition = new List<Vector3>();

    /// <summary>
    /// 使用的摄像机序列
    /// </summary>
    [Header("使用的摄像机序列")]
    public int SchoolAnimationIndex;

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(SchoolAnimationIndex, "SchoolAnimationIndex");
    }

    /// <summary>
    /// 获取下面的子目标点
    /// </summary>
    [ContextMenu("获取点")]
    void GetPos()
    {
        // GetComponentsInChildren includes this transform, so it is skipped; points are appended,
        // not replaced.
        var transfroms = GetComponentsInChildren<Transform>();

        for (int i = 0; i < transfroms.Length; i++)
        {
            if (transfroms[i] != transform)
            {
                upPosition.Add(transfroms[i].position);
            }
        }
    }

    public List<Vector3> GetRandomVector(int num)
    {
        // list is upPosition itself, so padding points are added to the field and kept. The int
        // overload of Random.Range gives x offsets of -1 or 0 and z offsets from -3 to 2.
        var list = upPosition;
        while (num > list.Count)
        {
            list.Add(new Vector3(transform.position.x + UnityEngine.Random.Range(-1, 1), transform.position.y,
                transform.position.z + UnityEngine.Random.Range(-3, 3)));
        }
        return list;
    }

    /// <summary>
    /// 播放毕业礼仪动画
    /// </summary>
    public void PlaySchoolAnim()
    {
        // 进行毕业动画
        // 动画开始
        UITween.ShowTween("UIControl");
        CarParkGameRule.single.CarControl = false;
        LPHintInfo.HintInfoManage.PlayBlackEffect(
            () => { FinishSchool.single.PlayAnimation(this,FinishEvent); },
            FinishSchool.single.PlayEvent, 1f, 0.5f);
    }

    /// <summary>
    /// 任务初始化
    /// </summary>
    public override void MissionInit()
    {
        base.MissionInit();
    }

    /// <summary>
    /// 任务开始
    /// </summary>
    public override void MissionStart()
    {
        base.MissionStart();
        PlaySchoolAnim();
    }

    public void FinishEvent()
    {
        // 动画结束
        CarParkGameRule.single.CarControl = true;
        UITween.HideTween("UIControl");
        CarParkGameRule.single.ResetTime();
        MissionComplete();
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
