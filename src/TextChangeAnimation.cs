using System;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     文字变化动画
///     非文字变換數字
/// </summary>
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour
{
    // 目标改变的时间
    public float changeTime = 1f;
    public bool ignoreTimeScale = true;

    /// <summary>
    ///     是否是加速数字
    /// </summary>
    public bool isSpeedIncrease;
    private Text text;

    public System.Action EndEvent;

    private int targetNum;

    private int currentNum;
    private int startNum;
    private bool upChange;
    private bool downChange;

    /// <summary>
    ///     数字增加
    /// </summary>
    private float addNum;

    private string prefix;

    /// <summary>
    ///     是否结束
    /// </summary>
    private bool isEnd;

    private float nowTime;
    public float speed = 1f;

    /// <summary>
    ///     是否开始转换
    /// </summary>
    public bool isStartChange;

    public string soundName = string.Empty;

    /// <summary>
    /// Distance still to travel from the start value; the timed mode scales this by elapsed
    /// fraction.
    /// </summary>
    private float GetTargetNum()
    {
        return targetNum - startNum;
    }

    /// <summary>
    ///     改变分数
    /// </summary>
    /// <param name="prefix"></param>
    /// <param name="num"></param>
    /// <param name="eve"></param>
    /// <param name="isspeed">是否是加速改变</param>
    public void ChangeNum(string prefix, int num, System.Action eve = null, bool isspeed = false, float time = -1)
    {
        this.prefix = prefix;
        ChangeNum(num, eve, isspeed, time);
    }

    /// <summary>
    ///     改变分数
    /// </summary>
    /// <param name="num"></param>
    /// <param name="eve"></param>
    /// <param name="isspeed">是否是加速改变</param>
    /// <param name="time">如果非加速 需要的总时间</param>
    public void ChangeNum(int num, System.Action eve = null, bool isspeed = false, float time = -1)
    {
        // Zero is treated as "not read yet", so the value is parsed from the Text; a real zero is
        // reparsed each call.
        if (currentNum == 0)
        {
            currentNum = GetNume();
        }
        // With no change running and none needed, the callback is not added and never fires for
        // this call; a running change is still retargeted to the shown value.
        if (currentNum == num && !isStartChange)
        {
            return;
        }
        // Only guards against adding the same delegate as the whole current list; other repeats
        // still stack and all fire once at the end.
        if (eve != null && EndEvent != eve)
        {
            EndEvent += eve;
        }
        if (currentNum < num)
        {
            upChange = true;
        }
        else
        {
            downChange = true;
        }

        if (ignoreTimeScale)
        {
            nowTime = Time.unscaledTime;
        }
        else
        {
            nowTime = Time.time;
        }

        // While a change is running, the start value moves to the shown value and the target to
        // the new one; duration and sound stay as they were, and the start time is reset above.
        if (isStartChange)
        {
            startNum = currentNum;
            targetNum = num;
            return;
        }
        if (time > 0)
        {
            changeTime = time;
        }
        if (soundName != string.Empty)
        {
            MasterAudio.PlaySound(soundName);
        }
        // Start and target are fixed here; with changeTime 1 and 100 to 300, the text shows 200
        // after half a second.
        startNum = currentNum;
        targetNum = num;

        isStartChange = true;
    }

    /// <summary>
    ///     重置数据
    /// </summary>
    private void ResetData()
    {
        // Callbacks run after the state is cleared, so a callback that calls ChangeNum again
        // starts a new change.
        System.Action endEvent = EndEvent;
        EndEvent = null;
        // 加速的Add
        addNum = 0;
        // Cleared to zero so the next ChangeNum reparses the value from the Text.
        currentNum = 0;
        prefix = string.Empty;
        isEnd = false;
        upChange = false;
        downChange = false;
        isStartChange = false;
        if (soundName != string.Empty)
        {
            MasterAudio.StopAllOfSound(soundName);
        }
        if (endEvent != null)
        {
            endEvent();
        }
    }

    // 通过Text获取数字
    public int GetNume()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // The integer at the end of the Text is read, so a prefix left by an earlier change is
        // passed over; throws if there is none.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(text.text, @"-?\d+\s*$").Value);
    }

    private void Start()
    {
        text = GetComponent<Text>();
    }

    [ContextMenu("测试转换")]
    void TestChange()
    {
        ChangeNum(1000);
    }

    private void Update()
    {
        // 是否处于改变的状态
        if (!isStartChange)
        {
            return;
        }
        if (!isSpeedIncrease)
        {
            TimerChange();
        }
        else
        {
            SpeedChange();
        }
    }

    /// <summary>
    ///     加速改变
    /// </summary>
    private void SpeedChange()
    {
        if (upChange)
        {
            // The added amount keeps growing each frame, so the count speeds up; casting drops the
            // fraction, so early frames may add nothing.
            currentNum += (int)GetAddNum();

            text.text = prefix + currentNum;
            // Overshoot is clamped by showing the exact target before reset.
            if (currentNum >= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }
        }
        else if (downChange)
        {
            currentNum -= (int) GetAddNum();

            text.text = prefix + currentNum;
            if (currentNum <= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }
        }
    }

    /// <summary>
    ///     计划内改变
    /// </summary>
    private void TimerChange()
    {
        var progress = GetAddNum();
        // Elapsed fraction of changeTime times the distance, truncated toward the start value.
        currentNum = startNum + (int) (GetTargetNum() * progress);
        // At or past the full time the exact target is forced, so truncation never leaves it one
        // short.
        if (progress >= 1)
        {
            currentNum = targetNum;
            isEnd = true;
        }
        text.text = prefix + currentNum;
        if (isEnd)
        {
            ResetData();
        }
    }

    // 获取值
    private float GetAddNum()
    {
        if (!isSpeedIncrease)
        {
            if (ignoreTimeScale)
            {
                return (Time.unscaledTime - nowTime)/changeTime;
            }
            else
            {
                return (Time.time - nowTime) / changeTime;
            }
        }
        if (ignoreTimeScale)
        {
            // Accumulates speed per second, giving the step added each frame in the speed mode.
            addNum += speed*Time.unscaledDeltaTime;
        }
        else
        {
            addNum += speed*Time.deltaTime;
        }
        return addNum;
    }
}
