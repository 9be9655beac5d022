/*
 * Moves a character over the NavMesh through a small state machine. While Idle it wanders between
 * random points taken from Live areas of its own type. Start finds every ShootingTarget in its
 * hierarchy and subscribes to each one's onHited, so a hit on any part calls Handle_OnHited. That
 * handler takes life by body part, then the character dies, turns to Attack if dangerous, or flees
 * to a Hide area. Update acts only in Idle and Run. A Run that reaches its destination after more
 * than a second becomes RunOut.
 */
using UnityEngine;
/// <summary>
/// 武装角色
/// </summary>
public class ShootingCharacters : MonoBehaviour
{
    /// <summary>
    /// 角色状态
    /// </summary>
    public enum CharactersStatus
    {
        Idle,
        Alert,
        Run,
        RunOut,
        Attack,
        Dead
    }
    /// <summary>
    /// 角色类型
    /// </summary>
    public enum CharactersType
    {
        /// <summary>
        /// 地面角色
        /// </summary>
        Terrestrial,
        /// <summary>
        /// 飞行角色
        /// </summary>
        Flying
    }
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Animator animator;
    /// <summary>
    /// 角色类型
    /// </summary>
    public CharactersType charactersType;
    public bool isDanger;//是否是危险目标
    public float walkSpeed = 0.4f;
    public float runSpeed = 2;
    public CharactersStatus m_status;
    public CharactersStatus status//角色状态
    {
        get { return m_status; }
        set { m_status = value; }
    }
    /// <summary>
    /// Starts at 100 and is lowered only by Handle_OnHited, which stores the result of GetHitLife;
    /// it never goes below 0.
    /// </summary>
    private int m_life = 100;
    public int life//角色生命值
    {
        get { return m_life; }
    }
    public bool isRunOut//是否已经逃离
    {
        get
        {
            if (this.status == CharactersStatus.RunOut)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Seconds to stand at a reached point before choosing a new one, drawn from 3 to 20 by
    /// ResetWaitWalkTime.
    /// </summary>
    private float walkWaitTime;
    /// <summary>
    /// Time.time of the last frame the Idle agent was still moving, or of the moment Run began;
    /// Idle and Run measure elapsed time from it.
    /// </summary>
    private float walkTime;
    private ShootingTarget[] targets;

    private Vector3 targetPosition;
    // Start is called before the first frame update
    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = GetComponent<Animator>();
        // This object's own ShootingTarget counts as a hit zone too; subscribing here is the only
        // way hits reach Handle_OnHited.
        targets = transform.GetComponentsInChildren<ShootingTarget>();
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].onHited += Handle_OnHited;
        }
        // The first target is the spawn spot, so the character stands still until the first wait
        // has passed.
        targetPosition = transform.position;
        ResetWaitWalkTime();
        walkTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (navMeshAgent == null)
        {
            return;
        }
        switch (status)
        {
            case CharactersStatus.Idle:
                // Being within 0.1 past the stopping distance counts as arrived.
                if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + 0.1f)
                {
                    animator.SetFloat("Speed", 0);
                    // Because walkTime moves forward on every moving frame, the wait counts from
                    // arrival; for example, arriving at t=10 with a wait of 7 picks a new point at
                    // t≥17.
                    if (Time.time - walkTime >= walkWaitTime)
                    {
                        SetRandomLivePoint();
                        ResetWaitWalkTime();
                    }
                }
                else { animator.SetFloat("Speed", 1); walkTime = Time.time; }
                // Speed and destination are set again on every Idle frame, so a new targetPosition
                // takes effect on the next frame.
                navMeshAgent.speed = 1;
                navMeshAgent.SetDestination(targetPosition);
                break;
            case CharactersStatus.Alert:
                break;
            case CharactersStatus.Run:
                // RunOut has no case in this switch, so once it is set, Update never changes the
                // state again.
                if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + 0.1f)
                {
                    // Arrival only counts once more than a second has passed since Run set
                    // walkTime.
                    if (Time.time - walkTime > 1)
                    {
                        status = CharactersStatus.RunOut;
                    }
                }
                break;
            case CharactersStatus.Attack:
                break;
            case CharactersStatus.Dead:
                break;
        }
    }
    /// <summary>
    /// 重新设置等待时间
    /// </summary>
    private void ResetWaitWalkTime()
    {
        walkWaitTime = Random.Range(3f, 20f);
    }
    /// <summary>
    /// 设置随机范围目标位置
    /// </summary>
    private void SetRandomLivePoint()
    {
        // Areas are filtered by charactersType, so Terrestrial and Flying characters wander in
        // separate areas.
        Vector3 point = ShootingCharactersArea.GetRandomPoint(ShootingCharactersArea.AreaType.Live, charactersType);
        // A zero vector means no matching Live area exists; the current target is kept.
        if (point == Vector3.zero)
        {
            return;
        }
        targetPosition = point;
    }

    /// <summary>
    /// 当被击中时调用
    /// </summary>
    /// <param name="target"></param>
    private void Handle_OnHited(ShootingTarget target)
    {
        // Dead characters ignore later hits, so KillTarget is reported once.
        if (status == CharactersStatus.Dead)
        {
            return;
        }
        //跟据伤害部位扣除对应血量
        m_life = GetHitLife(target);
        if (m_life <= 0)
        {
            //击杀目标
            status = CharactersStatus.Dead;
            animator.SetTrigger("Dead");
            // Stops the agent and pins its target to where it fell.
            navMeshAgent.isStopped = true;
            targetPosition = transform.position;
        }
        //游戏控制器处理目标命中
        if (status == CharactersStatus.Dead)
        {
            // Passes the organ type of the hit that killed the character.
            GameController.instance.KillTarget(this, target.organTargetType);
            for (int i = 0; i < targets.Length; i++)
            {
                // Deactivating every hit zone removes their colliders, so no further hits land on
                // this character.
                targets[i].gameObject.SetActive(false);
            }
        }
        else
        {
            //状态切换
            if (isDanger)
            {
                // Update does nothing in Attack, so this only changes the state.
                status = CharactersStatus.Attack;
            }
            else
            {
                Run();
            }
        }
    }

    /// <summary>
    /// 受击后剩余生命值
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public int GetHitLife(ShootingTarget target)
    {
        // Works out life after a hit without changing it. Head, Neck, Heart and Lung kill
        // outright, Body takes 50 and limbs take 30. Any organ type not listed leaves 0. Example:
        // 40 life hit on an arm gives 10; a second arm hit gives -20, which is clamped to 0.
        int newLife = 0;
        switch (target.organTargetType)
        {
            case ShootingOrganTargetType.Head:
            case ShootingOrganTargetType.Neck:
            case ShootingOrganTargetType.Heart:
            case ShootingOrganTargetType.Lung:
                newLife = 0;//直接扣死
                break;
            case ShootingOrganTargetType.Body:
                newLife = m_life - 50;
                break;
            case ShootingOrganTargetType.LeftArm:
            case ShootingOrganTargetType.RightArm:
            case ShootingOrganTargetType.LeftLeg:
            case ShootingOrganTargetType.RightLeg:
                newLife = m_life - 30;
                break;
        }
        newLife = newLife < 0 ? 0 : newLife;
        return newLife;
    }
    /// <summary>
    /// 警戒
    /// </summary>
    public void Alert()
    {
        if (status == CharactersStatus.Dead)
        {
            return;
        }
        status = CharactersStatus.Alert;
        animator.SetFloat("Speed", 0);
        animator.SetTrigger("Alert");
        // Freezes the agent in place; Run sets isStopped back to false.
        navMeshAgent.isStopped = true;
    }
    /// <summary>
    /// 逃跑
    /// </summary>
    public void Run()
    {
        if (status == CharactersStatus.Dead)
        {
            return;
        }
        // Hide areas of this character's own type supply the escape point.
        Vector3 position = ShootingCharactersArea.GetRandomPoint(ShootingCharactersArea.AreaType.Hide, charactersType);
        UnityEngine.AI.NavMeshHit hit;
        // Area mask 1 limits the search to the first NavMesh area within 10 units; with no hide
        // area (zero) or nothing found, the current target is kept.
        if (position != Vector3.zero && UnityEngine.AI.NavMesh.SamplePosition(position, out hit, 10, 1))
        {
            targetPosition = hit.position;
        }
        // Needed because Alert and death leave the agent stopped.
        navMeshAgent.isStopped = false;
        // Flees at speed 4, against 1 in Idle; the animator Speed is 2, against 1 for walking and
        // 0 for standing.
        navMeshAgent.speed = 4;
        navMeshAgent.SetDestination(targetPosition);
        // Marks the start of the run for the one-second arrival check in Update.
        walkTime = Time.time;
        status = CharactersStatus.Run;
        animator.SetFloat("Speed", 2);
    }

}
