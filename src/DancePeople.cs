/*
 * Moves and animates a passenger along waypoint paths into and out of a bus. WalkToTarget sets
 * walkPoints and a WalkingState. Update counts delayTime down by SpeedScale, then walks straight
 * ahead over the ground, or for GetOn and GetOff turns toward the current waypoint, steps forward
 * and eases its height toward the ground from GetGroundPosition, advancing nowPoint when
 * horizontally within thresholdValue. The last point triggers FinishWalk, which snaps or tweens to
 * the final pose, plays a seated or idle state and resets the state to None. Greeting and farewell
 * sounds play randomly when inBusSpace flips.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class DancePeople : MonoBehaviour
{

    public enum WalkingState
    {
        None,
        GetOn,
        GetOff,
        WalkForward,
        Arriving
    }



    public Animator _animator;

    public string name = string.Empty;

    [SerializeField]
    private float _speedScale = 1f;

    public int doorIndex = -1;

    public float walkUpSpeed = 0.5f;
    public float walkRotationSpeed = 300;

    public Transform[] walkPoints;
    public int nowPoint = 0;
    public bool walkToTarget;
    public float delayTime;

    public float walktime;


    public string idleStateName = "IdleStand";
    public string idleWalkStateName = "IdleWalk";
    public string idleVehicleHitStateName = "VehicleHit";
    public string seatIdleStateName = "Seated";
    public string uphillWalkStateName = "UphillWalk";

    public float detectAdvanceTime = 0.5f;

    public int groundDetectOffset = 1;
    public float walkForwardSpeed = 1f;

    public Vector3 newTargetPosition;
    public Vector3 forwardTargetPoisiton;

    public Vector3 currentDistanceVector;

    public float thresholdValue = 0.5f;

    public LayerMask groundLayer;
    public float finishGetOnTweenTime = 0.3f;
    public float finishGetOffTweenTime = 1.0f;
    public bool isOver;
    public string[] helloAudio;
    public string[] byeAudio;
    public float playAudioRate = 0.4f;

    public WalkingState preWalkingState = WalkingState.None;
    public WalkingState walkingState = WalkingState.None;

    public bool inBusSpace = false;
    private bool preInBusState = false;

    public float SpeedScale
    {
        get { return _speedScale; }
        set
        {
            // Negative speeds clamp to 0, which also stops the delay countdown and all movement in
            // Update, since both multiply by SpeedScale.
            if (value < 0)
            {
                value = 0;
            }
            _speedScale = value;
            // Each assignment adds a random 0.95–1.05 factor to the animator speed, so passengers
            // sharing a scale do not animate in lockstep.
            danceAnimator.speed = _speedScale * UnityEngine.Random.Range(0.95f, 1.05f);
        }
    }

    /// <summary>
    /// Run from the component's context menu, this copies the GameObject name into the public name
    /// field, which hides the inherited name property.
    /// </summary>
    [ContextMenu("FreshName")]
    public void FreshName()
    {
        this.name = this.gameObject.name;
    }

    public Animator danceAnimator
    {
        get
        {

            // The cached Animator is fetched again when it is null or sits on a different
            // GameObject.
            if (_animator == null || _animator.gameObject != this.gameObject)
            {
                _animator = this.gameObject.GetComponent<Animator>();//Get animator component
            }
            return _animator;
        }
    }
    float targetDistance;
    int targetIndex = -1;
    // Use this for initialization
    void Start()
    {
        PlayIdle();

        // Passing the serialized value back through the property applies it, with jitter, to the
        // animator.
        SpeedScale = _speedScale;


    }




    private void PlayDance()
    {
        // Starts at a random normalized time between 0 and 0.9, so dancers are out of phase.
        danceAnimator.Play("dance", -1, UnityEngine.Random.Range(0f, 0.9f));
    }


    public void PlayIdle(float crossFadeTime = 0)
    {
        PlayAnimation(idleStateName, crossFadeTime);

    }

    public void PlaySeated(float crossFadeTime = 0)
    {
        PlayAnimation(seatIdleStateName, crossFadeTime);
    }

    public void PlayVechileHit(float crossFadeTime = 0)
    {
        PlayAnimation(idleVehicleHitStateName, crossFadeTime);
    }


    public void PlayWalk()
    {
        danceAnimator.CrossFade("IdleWalk", 0.1f);
    }

    public void PlayAnimation(string stateName, float crossFadeTime = 0)
    {
        // A fade time of zero or less switches state instantly; a positive time blends into the
        // state.
        if (crossFadeTime <= 0)
        {
            danceAnimator.Play(stateName);
        }
        else
        {
            danceAnimator.CrossFade(stateName, crossFadeTime);
        }
    }


    /// <summary>
    /// The boolean picks GetOn or GetOff. This overload leaves delayTime and preWalkingState as
    /// they are, and needs at least one point, or two when the passenger is already past the last
    /// one.
    /// </summary>
    public void WalkToTarget(Transform[] points, bool getInFlag)
    {
        walkingState = (getInFlag ? WalkingState.GetOn : WalkingState.GetOff);

        walkPoints = points;
        walkToTarget = true;
        PlayWalk();

        // If the passenger is already past the last point along its local x, walking resumes from
        // the second-to-last point; otherwise it snaps to the first point, drops to the ground
        // by raycast and walks the path from there.
        if (walkPoints[(walkPoints.Length - 1)].InverseTransformPoint(this.transform.position).x > 0)
        {
            nowPoint = (walkPoints.Length - 2);
        }
        else
        {
            nowPoint = 0;
            this.transform.position = new Vector3(walkPoints[0].position.x, this.transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            // The ray goes down along the passenger's own up axis; if it hits nothing, the current
            // height is kept.
            if (Physics.Raycast(this.transform.position, -this.transform.up, out hit))
            {
                this.transform.position = hit.point;
            }
        }
    }

    /// <summary>
    /// The points are copied into a new list, because the list overload removes skipped entries in
    /// place and would otherwise act on the caller's data.
    /// </summary>
    public void WalkToTarget(Transform[] points, WalkingState targetWalk, float targetDelayTime = 0, int skipPointCount=-1)
    {
        List<Transform> transformList = new List<Transform>();
        transformList.AddRange(points);
        this.WalkToTarget(transformList, targetWalk, targetDelayTime, skipPointCount);
    }

    public void WalkToTarget(List<Transform> points, WalkingState targetWalk, float targetDelayTime = 0, int skipPointCount = -1)
    {
        // preWalkingState changes only on a real state change, so the restart Update makes after a
        // delay keeps the earlier previous state.
        if ((this.walkingState != targetWalk))
        {
            this.preWalkingState = this.walkingState;
            this.walkingState = targetWalk;
        }


        this.delayTime = targetDelayTime;
        this.nowPoint = 0;
        // With 5 points and skipPointCount 3, the clamp gives 2: the passenger jumps to points[2]
        // and the loop below drops the first two points, so the path begins where it stands. A
        // value of 0 clamps to 0 and only snaps to points[0]; -1 skips nothing.
        if (skipPointCount >= 0)
        {
            skipPointCount = Mathf.Clamp(skipPointCount - 1, 0, points.Count - 1);
            this.transform.position = points[skipPointCount].position;
            this.transform.rotation = points[skipPointCount].rotation;
        }
        // This removes entries from the list passed in.
        for(int i= 0 ; ((points.Count > 0 )	&&  ( i <skipPointCount)) ;i++)
        {
            points.RemoveAt(0);
        }
        this.walkPoints = points.ToArray();
        // With a positive delay, walking does not start here; Update counts the delay down and
        // calls this again with delay 0.
        if (!(targetDelayTime > 0f))
        {
            this.walkToTarget = true;
            this.PlayWalk();
        }

    }

    public void PlayByeAudio() {
        // Plays with probability playAudioRate (0.4 gives about 40 percent) and only if farewell
        // clips exist.
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate && byeAudio != null && byeAudio.Length > 0)
        {
            string audioName = byeAudio[UnityEngine.Random.Range(0, byeAudio.Length)];
            MasterAudio.PlaySound(audioName);
        }
    }

    public void PlayHelloWithRandom() {
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate && helloAudio != null && helloAudio.Length > 0)
        {
            string audioName = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            MasterAudio.PlaySound(audioName);
        }
    }

    void Update()
    {
        CheckRandomPlayAudio();

        // When the delay runs out, the walk restarts with no skip, which resets nowPoint to 0 and
        // starts the walk animation.
        if ((walkingState != WalkingState.None) && (delayTime > 0))
        {
            delayTime = (delayTime - Time.deltaTime * SpeedScale);
            if ((delayTime <= 0))
            {
                this.WalkToTarget(walkPoints, walkingState, 0, -1);
            }
        }
        if ((walkingState == WalkingState.WalkForward) && (delayTime <= 0))
        {
            // WalkForward has no end point; it keeps moving along the facing direction until
            // something else changes walkingState.
            Vector3 nextPos = this.transform.position + this.transform.forward * walkForwardSpeed * SpeedScale * Time.deltaTime;


            nextPos = GetGroundPosition(nextPos);
            // Height uses a dead band of walkUpSpeed*0.05 and climbs or drops at 4*walkUpSpeed per
            // second outside it. With walkUpSpeed 0.5 the band is 0.025 and the rate is 2 units/s;
            // inside the band the ground height is taken directly.
            if (this.transform.position.y > nextPos.y + walkUpSpeed * 0.05f)
            {
                nextPos.y = this.transform.position.y;
                nextPos.y += -4 * walkUpSpeed * Time.deltaTime;
            }
            else if (this.transform.position.y < nextPos.y - walkUpSpeed * 0.05f)
            {
                nextPos.y = this.transform.position.y;
                nextPos.y += 4 * walkUpSpeed * Time.deltaTime;
            }
            this.transform.position = nextPos;
        }
        else if (((walkingState == WalkingState.GetOn) || (walkingState == WalkingState.GetOff)) && (delayTime <= 0))
        {
            // Setting forward briefly yields the yaw toward the waypoint. The rotation is then
            // restored and turned at most 300 degrees per second toward that yaw only, so pitch
            // and roll stay level.
            Quaternion savedRotation = this.transform.rotation;
            this.transform.forward = walkPoints[nowPoint].position - this.transform.position;
            Vector3 targetEuler = new Vector3(0, this.transform.eulerAngles.y, 0);
            this.transform.rotation = savedRotation;
            this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.Euler(targetEuler), 300 * Time.deltaTime);

            // The step is in local space along the current facing, so during a turn the path
            // curves toward the waypoint.
            this.transform.Translate(0, 0, walkForwardSpeed * SpeedScale * Time.deltaTime);
            currentDistanceVector = this.transform.position - walkPoints[nowPoint].position;
            currentDistanceVector.y = 0;
            // Farther than walkForwardSpeed*detectAdvanceTime from the waypoint (1*0.5 = 0.5 by
            // default), the target height is the higher of the ground here and the ground that far
            // ahead, so the passenger starts rising before a step. Closer in, it aims at the
            // ground under the waypoint.
            if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime)
            {
                newTargetPosition = GetGroundPosition(this.transform.position);
                forwardTargetPoisiton = GetGroundPosition(this.transform.position + this.transform.forward * walkForwardSpeed * detectAdvanceTime);
                if (forwardTargetPoisiton.y > newTargetPosition.y)
                {
                    newTargetPosition.y = forwardTargetPoisiton.y;
                }
            }
            else
            {
                newTargetPosition = GetGroundPosition(walkPoints[nowPoint].position);
            }

            // Here height changes at 2*walkUpSpeed per second, half the WalkForward rate.
            if (this.transform.position.y > newTargetPosition.y + walkUpSpeed * 0.05f)
            {
                this.transform.Translate(0, -2 * walkUpSpeed * Time.deltaTime, 0);

            }
            else if(this.transform.position.y < newTargetPosition.y - walkUpSpeed * 0.05f)
            {
                this.transform.Translate(0, 2 * walkUpSpeed * Time.deltaTime, 0);
            }


            currentDistanceVector = this.transform.position - walkPoints[nowPoint].position;
            currentDistanceVector.y = 0;

            // Arrival is judged horizontally. Boarding also checks the uphill animation at each
            // reached point and returns early. The last point finishes with the GetOn or GetOff
            // tween time.
            if (currentDistanceVector.magnitude < thresholdValue)
            {
                if ((walkingState == WalkingState.GetOn))
                {
                    CheckUpHillWalkState(walkPoints[nowPoint]);
                    nowPoint++;
                    if ((nowPoint == walkPoints.Length))
                    {
                        this.FinishWalk(this.finishGetOnTweenTime);
                    }

                    return;
                }
                nowPoint++;
                if ((nowPoint == walkPoints.Length))
                {
                    this.FinishWalk(this.finishGetOffTweenTime);
                }

            }

        }
    }

    void CheckRandomPlayAudio()
    {
        // A greeting can play only on a false-to-true change of inBusSpace while boarding, and a
        // farewell only on a true-to-false change while leaving. preInBusState updates only on
        // those changes.
        if (walkingState == WalkingState.GetOn)
        {
            if (inBusSpace != preInBusState)
            {
                if (!preInBusState)
                {
                    preInBusState = inBusSpace;
                    PlayHelloWithRandom();
                }
            }
        }
        else if (walkingState == WalkingState.GetOff)
        {
            if (inBusSpace != preInBusState)
            {
                if (preInBusState)
                {
                    preInBusState = inBusSpace;
                    PlayByeAudio();
                }
            }
        }
    }

    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return SetGroundPosition.GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
    }


    //Action

    //扬手打招呼
    public void HandUp()
    {
        // Unlike PlayHelloWithRandom, this plays a greeting every time any clip is set.
        danceAnimator.CrossFade("HandUp", 0.1f);

        if (this.helloAudio != null && this.helloAudio.Length > 0)
        {
            string audioName = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            MasterAudio.PlaySound(audioName);
        }
    }

    public void WalkToForward()
    {
        walkingState = WalkingState.WalkForward;
        PlayWalk();
    }

    public void RecoverWalkFinishAnimaition() {
        walkingState = WalkingState.None;
        PlayIdle();
    }

    public void FinishWalk(float tweenTime = 0)
    {
        this.walkToTarget = false;
        // nowPoint is put past the end, so GetDistanceOffset treats every waypoint as passed.
        this.nowPoint = this.walkPoints.Length;

        if (walkingState != WalkingState.None) {
            preWalkingState = walkingState;
        }
        if (walkingState == WalkingState.GetOn)
        {
            // An empty seated state name hides the passenger once boarding is done.
            if (string.IsNullOrEmpty(seatIdleStateName))
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                PlayAnimation(seatIdleStateName, tweenTime);
            }

            // With a tween time, boarding only crossfades and leaves the position as it is; with
            // zero, it snaps to the last point's rotation and ground position.
            if (tweenTime <= 0)
            {
                this.transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                this.transform.position = newTargetPosition;
            }

        }
        else if (walkingState == WalkingState.GetOff)
        {
            if (tweenTime <= 0)
            {
                this.transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                this.transform.position = newTargetPosition;
            }
            else
            {
                // SetUpdate(false) keeps these tweens on scaled time, so they pause with
                // Time.timeScale.
                transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, tweenTime).SetUpdate(false);
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);

                transform.DOMove(newTargetPosition, tweenTime).SetUpdate(false);
            }

            PlayIdle(tweenTime);

        }

        // Measured at once, so while a tween is running this is the distance before the tween
        // finishes.
        currentDistanceVector = this.transform.position - walkPoints[walkPoints.Length - 1].position;
        currentDistanceVector.y = 0;
        walkingState = WalkingState.None;
    }

    public void SkipWalk()
    {
        // The negative delay cancels any pending start. The first call snaps to the end pose and
        // sets the state to None, so the second call only re-measures currentDistanceVector.
        delayTime = -1;
        FinishWalk(0);
        FinishWalk(0.5f);
    }


    /// <summary>
    /// 计算走完路径所需的时间
    /// </summary>
    public float CaculateWalkTime(Transform[] points,Transform startPosition)
    {
        float walktime = 0;
        float distance = 0;
        Vector3 distanceVector = Vector3.zero;
       for(int i =0 ; i < points.Length;i++)
        {
            if (i == 0)
            {
                // The first leg runs from startPosition and ignores height; later legs include it.
                // With a start 3 m from points[0], two more 2 m legs and walkForwardSpeed 1, this
                // gives 7 s, leaving out SpeedScale and delays.
                if (startPosition != null)
                {
                    distanceVector = startPosition.position - points[i].position;
                    distanceVector.y = 0;
                }
                else
                {
                    distanceVector = Vector3.zero;
                }
            }
            else
            {
                distanceVector = points[i].position - points[i - 1].position;
            }
            distance += distanceVector.magnitude;
            
        }
       walktime = distance / walkForwardSpeed;
        return walktime;
    }

    /// <summary>
    /// Returns the signed path distance to target. From nowPoint 1 toward index 3, it sums the flat
    /// distance to points[1] plus the legs 1–2 and 2–3. With nowPoint 3 and target index 1, it
    /// subtracts leg 1–2 and the distance from points[2] to the passenger, giving a negative value.
    /// </summary>
    public float GetDistanceOffset(Transform target)
    {
        targetDistance = 0;
        targetIndex = -1;
        Vector3 targetdistancevector = Vector3.zero;
        for (int i = 0; i < walkPoints.Length; i++)
        {
            if (walkPoints[i] == target)
            {
                targetIndex = i;
                break;
            }
        }
        // If target is not in walkPoints, targetIndex stays -1, so this branch runs only when
        // nowPoint is also -1 or lower.
        if (nowPoint <= targetIndex)
        {
            targetdistancevector = this.transform.position - walkPoints[nowPoint].position;
            targetdistancevector.y = 0;
            targetDistance += targetdistancevector.magnitude;

            for (int i = nowPoint; i < this.walkPoints.Length && i <= targetIndex; i++)
            {
                if (i != nowPoint)
                {
                    targetdistancevector = walkPoints[i].position - walkPoints[i - 1].position;
                    targetdistancevector.y = 0;
                    targetDistance += targetdistancevector.magnitude;
                }
            }
        }
        else if (nowPoint > targetIndex)
        {
            for (int i = targetIndex; i < walkPoints.Length && i < nowPoint; i++)
            {
                if (i != nowPoint - 1)
                {
                    if (i >= 0)
                    {
                        targetdistancevector = walkPoints[i + 1].position - walkPoints[i].position;
                    }
                    targetdistancevector.y = 0;
                    targetDistance -= targetdistancevector.magnitude;
                }
                else
                {
                    if (i >= 0)
                    {
                        targetdistancevector = this.transform.position - walkPoints[i].position;
                    }
                    targetdistancevector.y = 0;
                    targetDistance -= targetdistancevector.magnitude;
                }
            }
        }
        return targetDistance;
    }

    public bool InActionState() {
        return walkingState != WalkingState.None;
    }

    public void CheckUpHillWalkState(Transform targetPoint) {
        //检测穿过门时 AnimatorState的变化
        bool inUpHillPoint = false;
        // A waypoint counts as uphill when its GameObject name equals uphillWalkStateName,
        // "UphillWalk" by default. Entering one fades in over 0.5 s, and a plain point reached
        // during uphill walking returns to the walk.
        if (targetPoint.name == uphillWalkStateName)
        {
            inUpHillPoint = true;
        }
        bool currentState = CheckAnimatorState(uphillWalkStateName);
        if (inUpHillPoint && !currentState)
        {
            PlayAnimation(uphillWalkStateName, 0.5f);
        }
        else if (!inUpHillPoint && currentState)
        {
            PlayWalk();
        }
    }

    /// <summary>
    /// 检测相应Action是否开始
    /// </summary>
    public bool CheckAnimatorState(string stateName)
    {
        bool result = false;
        // Checks layer 0's current state and then its next state, so a crossfade still in progress
        // already counts as started.
        if (this.danceAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            result = true;
        }
        if (!result)
        {
            if (this.danceAnimator.GetNextAnimatorStateInfo(0).IsName(stateName))
            {
                result = true;
            }
        }
        return result;
    }
}
