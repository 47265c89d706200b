/*
 * Runs one NavMesh-driven enemy from spawn to destruction. SpawnInit fetches components, picks a
 * target and sets the entry state. Each frame Update runs the prop-hit shake first, then stops if
 * the game isn't running or the enemy is locked. Otherwise it checks arrival, applies knockback,
 * counts down the attack cooldown, handles relocation between sniper points and re-issues the
 * path. NavMeshAgent and NavMeshObstacle are switched as a pair, so a parked enemy becomes an
 * obstacle for others. Hits come in through ReceiveAttack and ReceivePropAttack, which lower HP,
 * choose shake, hurt or death states, break limbs and send explosive deaths into canhaiBaozha.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class NormalEnemy : Enemy {



	/// <summary>
	/// Most switches in this class enable one of agent and obstacle and disable the other, so the
	/// enemy is either pathing or blocking.
	/// </summary>
	private NavMeshAgent agent;
	private NavMeshObstacle obstacle;

	public Transform 			target;//要攻击的目标


	public bool isPlayProvocation;// 有一种攻击动作需要冲刺移动效果时使用



	private Rigidbody 		curRigidbody;

	//人物身体动作内的相关组件
	public Transform 			leftArmTf;//左膀子(当断肢规则）
	public Transform 			rightArmTf;//右膀子(当断肢规则）
	public Transform 			leftLegTf; //左腿(当断肢规则）
	public Transform 			rightLegTf;//右腿(当断肢规则）  
	/// <summary>
	/// Disabled in ChcekHurtEnemySite when the matching limb breaks, so shots pass through the
	/// missing limb.
	/// </summary>
	public Collider[] 			leftArmCollider;//残肢时需要取消碰撞
	public Collider[] 			rightArmCollider;
	public Collider[] 			leftLegCollider;
	public Collider[] 			rightLegCollider;

	/// <summary>
	/// Switched on only when the matching arm breaks; the legs have no blood object here.
	/// </summary>
	public Transform 			leftArmBrokenBlood;//左膀子为断肢时开启流血效果
	public Transform 			rightArmBrokenBlood;

	/// <summary>
	/// May be null; hidden when that arm breaks.
	/// </summary>
	public Transform 			leftArmWeapon;//左膀子武器（断肢的时候关闭）
	public Transform 			rightArmWeapon;

	public Transform 			helmetTf;           //头盔动作用的骨骼点.
	/// <summary>
	/// Absorbs Helmet-site hits while above zero. It is set to 80% of curHp at spawn even when no
	/// helmet is shown.
	/// </summary>
	public float 				helmetHp;           //头盔血量.


	//移动动作用
	private bool                isStayForFirebalBoom = false;    //Is stay for火炬爆炸.
	public bool                 IsPalyHurt;
    /// <summary>
    /// Set by a non-lethal 风车 hit; Update then jitters DianliuFa until propShake runs out.
    /// </summary>
    private bool                IsPlayPropHurt = false; //Is play道具伤害.
    /// <summary>
    /// Seconds left in the current prop shake, counted down in Update and reset to 2 when it ends.
    /// </summary>
    private float               propShake = 2;  //道具伤害震动.
    /// <summary>
    /// Seconds until the next jitter step; each step repositions DianliuFa and may spawn blood.
    /// </summary>
    private float               PropShakeIntervalTime = 0.1f;   //道具震动间隔时间.
    /// <summary>
    /// Saved before the shake starts so Update can put DianliuFa back exactly where it was.
    /// </summary>
    private Vector3             propShakeDianliuPos;    //道具震动前的电流节点位置.

    /// <summary>
    /// Recomputed on every killing hit by counting attack-play enemies that are not dead yet.
    /// </summary>
    private int                 SurplusEnemy;   //剩余敌人数量.
    private bool                IslastEnemy;    //是否是最后一个敌人.
    private GameObject          canHaiGameobject;


    //出生初始化
    public override void SpawnInit(EnemyClass enemyClass)
    {
        // Runs first; helmetHp below is derived from curHp as it stands after the base call.
        base.SpawnInit(enemyClass);

        isStayForFirebalBoom = false;
        agent = GetComponent<NavMeshAgent>();
        obstacle = GetComponent<NavMeshObstacle>();
        curRigidbody = GetComponent<Rigidbody>();

        //带头盔的敌人开启头盔
        if (enemyClass.isHaveHelmet && helmetTf != null)
        {
            helmetTf.gameObject.SetActive(true);
        }
        // Example: curHp 100 gives helmetHp 80.
        helmetHp = curHp * 0.8f;

        // Called after agent and obstacle are fetched, because SetEnemytarget may toggle them.
        SetEnemytarget();

        curComeStateI = enemyClass.enemyComeStateI;
        ChangerEnemyState(enemyClass.enemyComeState);

        // Every spawn starts in pathing mode, even if a previous life ended parked as an obstacle.
        agent.enabled = true;
        obstacle.enabled = false;

        if (isAttackPlay)
        {
            if (enemyClass.enemyComeState == EnemyState.出场)
            {
                stopBeforeState = EnemyState.行走;
                // After enemyComeStateTm seconds, entry variants 3 and 4 start walking at once.
                // Otherwise an enemy still in 出场 moves to 起身. Invincibility ends in every case.
                MyTool.SetCoroutine(this, () =>
                {
                    if (curComeStateI == 3 || curComeStateI == 4)
                    {
                        isCanMoveToPlayer = true;
                        ChangerEnemyState(EnemyState.行走);
                    }
                    else if (curState == EnemyState.出场)
                    {
                        ChangerEnemyState(EnemyState.起身);
                    }
                    isInvincible = false;

                }, enemyClass.enemyComeStateTm);
            }
            else
            {
                // Any other entry state lets the enemy head for its target right away.
                stopBeforeState = enemyClass.enemyComeState;
                isCanMoveToPlayer = true;
            }
        }
    }


    void Update()
    {
        //道具伤害震动.
        if(IsPlayPropHurt)
        {
            // The prop shake runs here, before the game-state check, so it finishes even while the
            // game is paused or the enemy is locked.
            propShake -= Time.deltaTime;
            if (propShake <= 0)
            {
                // Resetting to 2 gives the next 风车 hit a full two-second shake.
                propShake = 2;
                IsPlayPropHurt = false;
                DianliuFa.transform.localPosition = propShakeDianliuPos;
            }
            else
            {
                PropShakeIntervalTime -= Time.deltaTime;
                if(PropShakeIntervalTime <= 0)
                {
                    PropShakeIntervalTime = 0.1f;
                    // Jitter is relative to the saved position: x ±0.5, y raised by 1, z ±0.3.
                    DianliuFa.transform.localPosition = new Vector3(propShakeDianliuPos.x + UnityEngine.Random.Range(-0.5f, 0.5f),
                                                                    propShakeDianliuPos.y + 1,
                                                                    propShakeDianliuPos.z + UnityEngine.Random.Range(-0.3f, 0.3f));

                    if(BloodPrefab!=null)
                    {
                        ResourcePool.Instance.Spawn(BloodPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
                    
                }
            }
        }

        if (GameManager.instance.gamestate != GameState.GameRun || this.isLocked)
        {
            return;
        }
        // Animator layer 0 state is cached each frame for use by other code.
        this.animaInfo = animator.GetCurrentAnimatorStateInfo(0);

        // Arrival is checked before CheckAttack, so an enemy that arrives this frame can attack
        // this frame. CheckTrunAround comes after CheckAttack so that a relocation flag raised
        // this frame is counted at once.
        CheckIsArriveGoal();
        UpdateInterruptTM();
        SetEnemyAddForce();
        CheckAttack();

        CheckTrunAround();


        //敌人到达限定位置停下
        if (isAttackPlay && this.isCanMoveToPlayer && this.agent != null && this.isArriveGoal == false  && !isLocked
            && !isBeForzen && agent.enabled && this.target != null && !isStopToDoSomething == true)
        {
            // The destination is sent every frame because the target, such as the player, may
            // move.
            agent.SetDestination(target.position);
        }

        //检测站立位置下完边界
        if (this.colliderWallPoint != null)
        {
            // Casts 1 unit along world -Z from colliderWallPoint against ground and default
            // layers. isColliderOnWall then blocks or cancels knockback.
            if (Physics.Raycast(colliderWallPoint.position, -Vector3.forward, 1, ConstData.GroundLayerMask | ConstData.DefaultLayerMask))
            {
                isColliderOnWall = true;
            }
            else
            {
                isColliderOnWall = false;
            }
        }
    }


    //远程怪到达目标点后切换目标点
    void CheckTrunAround()
    {
        // Only raised by CheckAttack for enemies with SniperEnemyMovePos, once they have arrived.
        if (this.ISArrivalAtGoalChangeTar)
        {
            turnWaitTm -= Time.deltaTime;
            if (turnWaitTm <= 0)
            {
                if (target.GetComponent<SnipeTurnPoint>())
                {
                    // The next wait is read from the current point before the target changes;
                    // points without SnipeTurnPoint wait 2 seconds.
                    turnWaitTm = target.GetComponent<SnipeTurnPoint>().TurnIntervalTime;
                }
                else
                {
                    turnWaitTm = 2;
                }
                int randomNumber = UnityEngine.Random.Range(0, SniperEnemyMovePos.Length);
                // If the roll repeats the current point, the next index is taken with wrap-around.
                // Example: with 3 points and the current one at index 2, a roll of 2 gives (2+1)%3
                // = 0. With a single point the same point is chosen again.
                if (target == SniperEnemyMovePos[randomNumber])
                {
                    target = SniperEnemyMovePos[(randomNumber + 1) % (SniperEnemyMovePos.Length)];
                }
                else
                {
                    target = SniperEnemyMovePos[randomNumber];
                }
                // Clearing arrival and switching back to the agent lets Update's SetDestination
                // run again toward the new point.
                this.isArriveGoal = false;
                obstacle.enabled = false;
                agent.enabled = true;
                ChangerEnemyState(EnemyState.行走);
                ISArrivalAtGoalChangeTar = false;
            }
        }
    }


	/// <summary>
	/// Set by CheckAttack on arrival and cleared by CheckTrunAround once a new point is chosen.
	/// </summary>
	bool ISArrivalAtGoalChangeTar;
	float turnWaitTm;
    //检测是否到达目标点
    private void CheckIsArriveGoal()
    {
        if (this.target != null)
        {
            // The isArriveGoal == false test makes this fire once per approach, so 待机 and the
            // obstacle switch happen only on first arrival.
            if (Vector3.Distance(target.position, curTransform.position) <= attackRadius && !isStayForFirebalBoom && isArriveGoal == false )
            {
                this.isArriveGoal = true;

                ChangerEnemyState(EnemyState.待机);

                // Turned into an obstacle so other agents path around the parked enemy.
                agent.enabled = false;
                obstacle.enabled = true;

                //锁定位置面向目标
                curTransform.rotation = Quaternion.LookRotation(target.position - curTransform.position);
                // Pitch and roll are zeroed so the enemy faces the target only around the vertical
                // axis.
                curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, 0);
            }
        }
    }

    //检测攻击
    private void CheckAttack()
    {
        // Enemies with sniper points never attack here; arrival only triggers relocation.
        if (SniperEnemyMovePos.Length > 0)
        {
            if (this.isArriveGoal )
            {
                this.ISArrivalAtGoalChangeTar = true;
            }
            return;
        }
        // Attacks are suppressed in 闹铃炸弹 mode and in 金猪关卡 chapters.
        if (this.isArriveGoal && !isLocked && !isBeForzen && 
            LevelManager.instance.curCombatMode!= CombatMode.闹铃炸弹 && LevelManager.instance.curChapterType != ChapterType.金猪关卡)
        {
            if (curAttackCd <= 0)
            {
                // An attack starts only from 待机. While the enemy is hurt or in another state the
                // ready cooldown waits.
                if (curState == EnemyState.待机)
                {
                    ChangerEnemyState(EnemyState.攻击);
                    curAttackCd = attackCd;
                    // After an attack the cooldown won't tick again until isCanReduceAttackCd
                    // becomes true.
                    isCanReduceAttackCd = false;
                }
            }
            else
            {
                if (isCanReduceAttackCd)
                {
                    curAttackCd -= Time.deltaTime;

                }
            }
        }
    }



    //刷新敌人的目标.
	public override void SetEnemytarget()
	{
		// Sniper points take priority over the combat mode when choosing a target.
		if (this.SniperEnemyMovePos.Length > 0){

            //小丑和狙击怪是两个目标点随机移动
            int SniperEnemyMovePosNumber = UnityEngine.Random.Range(0, SniperEnemyMovePos.Length);
            target = SniperEnemyMovePos[SniperEnemyMovePosNumber];

            // Without SnipeTurnPoint, turnWaitTm keeps whatever value it already had.
            if(target.GetComponent<SnipeTurnPoint>())
            {
				turnWaitTm = target.GetComponent<SnipeTurnPoint>().TurnIntervalTime;
            }

            // A parked enemy is returned to walking and pathing so it heads for the new point.
            if (this.isArriveGoal == true)
            {
                this.isArriveGoal = false;

                ChangerEnemyState(EnemyState.行走);
                if (!agent.enabled)
                {
                    obstacle.enabled = false;
                agent.enabled = true;
                }
            }
           
		}
        else if (LevelManager.instance.curCombatMode == CombatMode.普通模式)
        {
            target = Player.instance.curTransform;

            if (this.isArriveGoal == true)
            {
                this.isArriveGoal = false;

                ChangerEnemyState(EnemyState.行走);
                if (!agent.enabled)
                {
                    obstacle.enabled = false;
                agent.enabled = true;
                }
            }
        }
		else if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
		{
			// In hostage mode only the target changes; an enemy that has already arrived stays
			// parked.
			target = Hostage.Instance.curTransform; 
		}

        else if (LevelManager.instance.curCombatMode == CombatMode.闹铃炸弹)
        { //闹铃炸弹
            target = BlackHole.Instance.curTransform;

            // Each call instantiates a new marker under headPoint and zeroes its local offset and
            // rotation.
            Transform wenhao = Instantiate(GameManager.instance.enemyWenHaoObj, headPoint.position, Quaternion.identity).transform;
            wenhao.SetParent(headPoint);
            wenhao.localPosition = Vector3.zero;
            wenhao.localEulerAngles = Vector3.zero;
    
            if (this.isCanMoveToPlayer)
            {
                this.isStayForFirebalBoom = true;

                // Clearing isArriveGoal first matters, because SetEnemyStop returns early while
                // arrived. Without this, the delayed SetEnemyStop(false) could not re-enable the
                // agent.
                if (this.isArriveGoal == true)
                {
                    this.isArriveGoal = false;
                    if (this.curState != EnemyState.受伤)
                    {
                        ChangerEnemyState(EnemyState.待机);
                    }
                }
                else
                {
                    if (this.curState != EnemyState.受伤)
                    {
                        // A moving enemy is frozen in place for the hold; an enemy in 受伤 keeps its
                        // state.
                        this.SetEnemyStop(true);
                        ChangerEnemyState(EnemyState.待机);

                    }
                }
                
                // After 2 seconds the hold ends. Enemies with a broken leg walk and the others
                // run, and arrival checks resume.
                MyTool.SetCoroutine(this, () =>
                {

                    obstacle.enabled = false;
                    SetEnemyStop(false);
                    this.isStayForFirebalBoom = false;
                    if (this.isLegBroken)
                    {
                        ChangerEnemyState(EnemyState.行走);
                    }
                    else
                    {
                        ChangerEnemyState(EnemyState.跑步);
                    }

                }, 2);

            }
        }
	}



	//慢动作敌人的时间提升
	public override void SetEnemySlowly(bool isSlow)
	{
        // The multiplier compounds across repeated slow calls. Example: factor 0.5 and speed 4
        // give 2, then 1 on a second call. Unslowing restores curMoveSpeed and animator speed 1
        // rather than dividing.
        base.SetEnemySlowly(isSlow);

        if (isSlow)
        {
			// A parked enemy's agent speed is left alone; it gets a speed again through the unslow
			// path or SetMoveSpeed.
			if (this.isArriveGoal == false)
			{
				this.agent.speed *= InteractIntervaltimes;
			}
			this.animator.speed *= InteractIntervaltimes;
		}
        else
        {
			if (this.isArriveGoal == false)
			{
				this.agent.speed = this.curMoveSpeed;
			}
			this.animator.speed = 1;
		}
	}

	public override void SetBeLock(bool isLock)
	{
		base.SetBeLock(isLock);

		// Locking also slows the enemy, and unlocking restores speed.
		this.SetEnemySlowly(isLock);
	}

    public override void SetEnemyStop(bool isStop)
    {

        // No-op once arrived, since the arrival path already holds the agent off and the obstacle
        // on.
        if (isArriveGoal)
        {
            return;
        }

        if (isStop)
        {
            agent.enabled = false;
            obstacle.enabled = true;

        }
        else
        {
            obstacle.enabled = false;
            agent.enabled = true;
        }

    }

	//冰冻敌人
	public override void ForzenEnemy(bool isForzen, float forzeTm, float hpReducePer = 0)
	{
		base.ForzenEnemy(isForzen, forzeTm, hpReducePer);

		// Only the agent is toggled here and the obstacle is left as it is. Arrived enemies are
		// skipped because their agent is already off.
		if (this.isArriveGoal == false)
		{
			if (isForzen)
			{
				this.agent.enabled = false;
			}
			else
			{
				this.agent.enabled = true;
			}
		}
	}

    //道具伤害延迟执行.
    IEnumerator PropHurtEnemy()
    {
        // ISReceivePropDamage stays set for the shake time plus 3 seconds after a non-lethal prop
        // hit.
        yield return new WaitForSeconds(LaserDamageShaketime + 3);
        ISReceivePropDamage = false;
    }

    IEnumerator propKillenemy()
    {
        // After the shake delay, BadDog goes straight to 销毁 while the others explode through
        // canhaiBaozha.
        yield return new WaitForSeconds(LaserDamageShaketime);
        //闪电.
        if(curMonsterId == MonsterId.BadDog)
        {
            ChangerEnemyState(EnemyState.销毁);
        }
        else
        {
            canhaiBaozha();
        }
    }

    //接收道具攻击.
    public override void ReceivePropAttack(PropAttackParam pap)
    {
        // Prop types other than 电塔 and 风车 fall through both branches and do nothing.
        if (isDead || isInvincible == true)
        {
            return;
        }

        if(pap._propType == PropType.电塔)
        {
            // HP is clamped at 0 on a kill and isWillDead is set, so later ReceiveAttack calls
            // skip their damage block.
            curHp -= pap._damage;
            if(curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                //播放电流特效
                if (electricPrefab != null)
                {
                    ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);

                //击杀
                StartCoroutine(propKillenemy());
            }
            else
            {
                //播放电流特效
                if (electricPrefab != null)
                {
                    ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);
                StartCoroutine(PropHurtEnemy());
            }
        }
        else if(pap._propType == PropType.风车)
        {
            curHp -= pap._damage;
            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                //血液特效.
                if (BloodPrefab != null)
                {
                    ResourcePool.Instance.Spawn(BloodPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
                ChangerEnemyState(EnemyState.抖动);

                StartCoroutine(propKillenemy());
                
            }
            else
            {
                // BadDog plays a normal hurt state; the others shake with the Update-driven
                // jitter.
                if(curMonsterId == MonsterId.BadDog)
                {
                    ChangerEnemyState(EnemyState.受伤);
                }
                else
                {
                    ChangerEnemyState(EnemyState.抖动);
                    // The position is saved before IsPlayPropHurt is set, so Update's first jitter
                    // already has a base to offset from.
                    propShakeDianliuPos = DianliuFa.transform.localPosition;
                    IsPlayPropHurt = true;
                    StartCoroutine(PropHurtEnemy());
                }
            }
        }
    }


	public override void ReceiveAttack(AttackParam ap)
	{
        if (IsreceiveGunSkillElec == true)
		{
			// An enemy marked by the chain-lightning skill is killed outright through the body.
			ap.damage = int.MaxValue;
			ap.enemySite = EnemySite.Body;

			IselectricGunSkill_Kill = true;

            //播放电流特效
            if (electricPrefab != null)
            {
                ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
            }

			// Adds this enemy to the shared chain list once, which also keeps the loop below from
			// picking this enemy.
			if (IsAddElectricSkill == false)
			{
				GamePanel.instance.ElectricEnemys.Add(this);

				IsAddElectricSkill = true;
			}

			// Starts at most one delayed hit on the first nearby enemy that isn't in the chain
			// yet, while the list is under its cap. That hit then repeats this block, so the chain
			// spreads one enemy per step.
			for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
			{
				if (Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position, this.transform.position) <= GamePanel.instance.ElectricGunDamageRadius 
					&& LevelManager.instance.LevelEnemys[i].IsAddElectricSkill == false 
					&& GamePanel.instance.ElectricEnemys.Count < GamePanel.instance.ElectricGunInfectMaxNum)
				{
					StartCoroutine(ShakeEnemyElectric(LevelManager.instance.LevelEnemys[i], ap));
					break;
				}
			}
		}

		//如果敌人已经死亡，则不会收到伤害
		if (isDead || (isInvincible == true && ap.isSpecialDead == false)) 
		{
			return;
		}

		//如果是当前锁定的敌人，胖普通怪最小会受到50%的伤害，其他敌人直接击杀.
		if (LevelManager.instance.curLockedEnemy == this)
		{
            // A locked 胖普通怪 takes at least half its HP. Example: HP 200 and damage 30 raise damage
            // to 100. Any other locked enemy is killed outright.
            if (curMonsterId == MonsterId.胖普通怪)
            {
                if (ap.damage < this.HP * 0.5f)
                {
                    ap.damage = this.HP * 0.5f;
                }
            }
            else
            {
                ap.damage = float.MaxValue;
            }
        }

		// Once isWillDead is set, repeat hits skip this damage block but still reach limb handling
		// and the base call below.
		if(!isWillDead)
		{
			//敌人头部时伤害修正。如果头盔存在，则伤害作用于头盔上
			if(ap.enemySite==EnemySite.Helmet&&helmetHp>0)
			{
				helmetHp -= ap.damage;
			}else{
				ReduceHp(ap); 
			}

			// A broken leg also kills here. isLegBroken is set later in this call by
			// ChcekHurtEnemySite, so it is the hit after a leg breaks that kills.
			if(curHp <= 0 || this.isLegBroken)
			{

                //是否是最后一个敌人.
                SurplusEnemy = 0;
                IslastEnemy = false;

                // This enemy is not dead yet and is counted too, so a total of 1 means it is the
                // last one.
                for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
                {
                    if (LevelManager.instance.LevelEnemys[i].isAttackPlay && LevelManager.instance.LevelEnemys[i].isDead == false)
                    {
                        SurplusEnemy += 1;
                    }
                }

                if (SurplusEnemy == 1)
                {
                    IslastEnemy = true;
                }

                curHp = 0;

				isWillDead = true;
                // Electric-gun kills shake first and then explode after LaserDamageShaketime.
                // BadDog and special deaths use the plain death path.
                if (ap.gunType == GameGunType.电枪 && monsterType != EnemyType.BadDog && ap.isSpecialDead == false)
				{
                    //播放电流特效
                    if (electricPrefab != null)
                    {
                        ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
               
					ChangerEnemyState(EnemyState.抖动);
					StartCoroutine(ShakeBeforeDead(LaserDamageShaketime, ap));
				}
                else if (CameraManager.instance.playerGun.curGunI == 17 
                    && monsterType != EnemyType.BadDog && ap.isSpecialDead == false)
                {//激光枪.
					//播放激光特效
					if (curSpecialMonsterId == SpecialMonsterId.带四肢)
                    {
                        // The skinned body and red eye are hidden so only the exploding parts stay
                        // visible.
                        redEyeTf.gameObject.SetActive(false);
						animator.transform.GetComponent<SkinnedMeshRenderer>().enabled = false;
                    }
					canhaiBaozha();
                }
                else
				{
					SetDeadType(ap);
				}
            }
            else if (curMonsterId == MonsterId.胖普通怪 || curState == EnemyState.技能 || curState == EnemyState.死亡 || curState == EnemyState.出场 || curState == EnemyState.起身 || ap.enemySite == EnemySite.Helmet)
			{
                if (curMonsterId == MonsterId.胖普通怪 && ap.gunType == GameGunType.电枪)
                {
                    //播放电流特效
                    if (electricPrefab != null)
                    {
                        ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                    }
                
					ChangerEnemyState(EnemyState.抖动);
                }
			}
			else if (ap.gunType == GameGunType.电枪)
			{
                //播放电流特效
                if (electricPrefab != null)
                {
                    ResourcePool.Instance.Spawn(electricPrefab, DianliuFa.transform.position, Quaternion.identity);
                }
          
				ChangerEnemyState(EnemyState.抖动);

			}
			else
			{
				CheckHurtType(ap); 
			}
            isFengcheDead = false;

			// The crosshair hit marker is shown for every hit that reached the damage block.
			Singleton<UIManager>.mInstance.panelGame.SetCrossPointActive(true);
		}

		// Limb breaking runs after HP is reduced, including on hits to an enemy already marked to
		// die.
		ChcekHurtEnemySite(ap);

		base.ReceiveAttack(ap);

		// A killing headshot also hides the helmet.
		if(ap.enemySite == EnemySite.Head && isWillDead && helmetTf != null){
			helmetTf.gameObject.SetActive(false);
		}
	}
	//电击换怪引爆
	IEnumerator ShakeBeforeDead(float cd, AttackParam ap)
	{
		// The delay lets the 抖动 state play before the body explodes.
		yield return new WaitForSeconds(cd);

        if (curSpecialMonsterId == SpecialMonsterId.带四肢)
        {
            animator.transform.GetComponent<SkinnedMeshRenderer>().enabled = false;
            redEyeTf.gameObject.SetActive(false);
        }

        // A chain victim leaves the shared list. When the list empties, the gun skill is switched
        // off.
        if (IsreceiveGunSkillElec == true)
		{
			GamePanel.instance.ElectricEnemys.Remove(this);
			if (GamePanel.instance.ElectricEnemys.Count == 0)
			{
				GamePanel.instance.IsOpenElectricGunSkill = false;
			}
		}

        canhaiBaozha();
	}

	//残海爆炸
	void canhaiBaozha()
	{
        // Plays the type-specific death sound, then a random headshot clip, then spawns the
        // exploding body.
        SetPlayDeadMusic();
		//爆炸特效
		Transform deadEffect = null;


        //获得触发枪类型.
         SoundManager.self.SetEffectAC(SoundManager.self.headShootAudioClip[UnityEngine.Random.Range(0,
                                                                                   SoundManager.self.headShootAudioClip.Length)]);

		// The branches below use deadEffect, so BoomenemyPartial must be set and carry a
		// BommEnemy.
		if (BoomenemyPartial != null)
		{
            deadEffect = ResourcePool.Instance.Spawn(BoomenemyPartial,DianliuFa.transform.position,UnityEngine.Quaternion.identity);
		}
		// For 带四肢 enemies the head mesh and material are copied onto the explosion's head piece;
		// other enemies get no head piece.
		if (curSpecialMonsterId == SpecialMonsterId.带四肢 && enemyHead && enemyHead.GetComponent<SkinnedMeshRenderer>())
		{
			deadEffect.GetComponent<BommEnemy>().head.SetActive(true);
			deadEffect.GetComponent<BommEnemy>().head.GetComponent<MeshFilter>().mesh = enemyHead.GetComponent<SkinnedMeshRenderer>().sharedMesh;
			deadEffect.GetComponent<BommEnemy>().head.GetComponent<MeshRenderer>().material = enemyHead.GetComponent<SkinnedMeshRenderer>().material;
		}
		else 
		{
			deadEffect.GetComponent<BommEnemy>().head.SetActive(false);
		}

		ChangerEnemyState(EnemyState.销毁);
	}//

    /// <summary>
    /// Picks a random clip from the list for this monster type. 爬行怪, the 小丑 types and any unlisted
    /// type play nothing.
    /// </summary>
    void SetPlayDeadMusic()
    {
        //播放音乐（根据怪物的类型播放）
        switch (curMonsterId)
        {
            case MonsterId.瘦普通怪:
            case MonsterId.远程怪:
                SoundManager.self.SetEffectAC(SoundManager.self.normalEnemyDead[UnityEngine.Random.Range(0,
                                                                       SoundManager.self.normalEnemyDead.Length)]);
                break;
			case MonsterId.女普通怪:
                SoundManager.self.SetEffectAC(SoundManager.self.nurseEnemyDead[UnityEngine.Random.Range(0,
                                                                       SoundManager.self.nurseEnemyDead.Length)]);
                break;
			case MonsterId.胖普通怪:
                SoundManager.self.SetEffectAC(SoundManager.self.butchEnemyDead[UnityEngine.Random.Range(0,
                                                                       SoundManager.self.butchEnemyDead.Length)]);
                break;
			case MonsterId.爬行怪:
				break;
			case MonsterId.小丑怪J:
			case MonsterId.小丑怪K:
				break;


		}
    }

	//攻击敌人效果,以及执行伤害
	IEnumerator ShakeEnemyElectric(Enemy _enemy, AttackParam aap)
	{
		// The same InteractIntervaltimes value doubles as this chain delay and as the slow
		// multiplier.
		yield return new WaitForSeconds(InteractIntervaltimes);
		InteractElectric.SetActive(true);
		InteractElectric.GetComponent<UVChainLightning>().target = _enemy.DianliuFa.transform;

		// The flag is set before the call so the receiver's ReceiveAttack goes through the
		// chain-lightning kill block.
		_enemy.IsreceiveGunSkillElec = true;
		_enemy.ReceiveAttack(aap);
	}


	//从不同位置受伤执行不同的动画
	void ChcekHurtEnemySite(AttackParam ap)
	{
		// Electric-gun hits never break limbs.
		if (ap.gunType == GameGunType.电枪)
		{
			return;
		}

		switch (ap.enemySite)
		{
			case EnemySite.LeftArm:
				// An arm breaks only once, on the first hit after its limb HP reaches 0.
				if (!this.isLeftArmBroken && leftArmHp <= 0)
				{
					Singleton<UIManager>.mInstance.panelGame.SetCreatHurtMess(ap.hitPoint, headPoint);
					TaskManager.instence.curShotArmsNum += 1;
					//武器
					if (leftArmWeapon != null)
					{
						leftArmWeapon.gameObject.SetActive(false);
					}

					leftArmBrokenBlood.gameObject.SetActive(true);

					this.isLeftArmBroken = true;
					// With SkinnedMeshCombine the limb is destroyed and the mesh rebuilt; without
					// it the limb is only hidden.
					if (GetComponent<SkinnedMeshCombine>() != null)
					{
						DestroyImmediate(leftArmTf.gameObject);
						GetComponent<SkinnedMeshCombine>().Combine();
					}
					else
					{
						leftArmTf.gameObject.SetActive(false);
					}

					//残肢不能有碰撞
					for (int i = 0; i < leftArmCollider.Length; i++)
					{
						leftArmCollider[i].enabled = false;
					}
					ResourcePool.Instance.Spawn(GameManager.instance.legArmBrokenEffect, ap.hitPoint, Quaternion.identity);

					// A surviving 胖普通怪 plays hurt variant 2 on losing an arm.
					if (curMonsterId == MonsterId.胖普通怪 && !this.isWillDead)
					{
						curHurtI = 2;
						ChangerEnemyState(EnemyState.受伤);
					}
				}
				break;
			case EnemySite.RightArm:
				if (!this.isRightArmBroken && rightArmHp <= 0)
				{
					Singleton<UIManager>.mInstance.panelGame.SetCreatHurtMess(ap.hitPoint, headPoint);
					TaskManager.instence.curShotArmsNum += 1;
					if (rightArmWeapon != null)
					{
						rightArmWeapon.gameObject.SetActive(false);
					}

					rightArmBrokenBlood.gameObject.SetActive(true);

					this.isRightArmBroken = true;

					if (GetComponent<SkinnedMeshCombine>() != null)
					{
						DestroyImmediate(rightArmTf.gameObject);
						GetComponent<SkinnedMeshCombine>().Combine();
					}
					else
					{
						rightArmTf.gameObject.SetActive(false);
					}

					//残肢不能有碰撞
					for (int i = 0; i < rightArmCollider.Length; i++)
					{
						rightArmCollider[i].enabled = false;
					}

					ResourcePool.Instance.Spawn(GameManager.instance.legArmBrokenEffect, ap.hitPoint, Quaternion.identity);

					if (curMonsterId == MonsterId.胖普通怪 && !this.isWillDead)
					{
						curHurtI = 2;
						ChangerEnemyState(EnemyState.受伤);
					}
				}
				break;
			case EnemySite.LeftLeg:
				// After DestroyImmediate, Unity's null check makes leftLegTf false, so a destroyed
				// or hidden leg can't break again.
				if (leftLegTf && leftLegTf.gameObject.activeSelf && leftLegHp <= 0)
				{
					Singleton<UIManager>.mInstance.panelGame.SetCreatHurtMess(ap.hitPoint, headPoint);
					TaskManager.instence.curShotLegsNum += 1;

					isLegBroken = true;

					if (GetComponent<SkinnedMeshCombine>() != null)
					{
						DestroyImmediate(leftLegTf.gameObject);
						GetComponent<SkinnedMeshCombine>().Combine();
					}
					else
					{
						leftLegTf.gameObject.SetActive(false);
					}

					// Leg loss makes the enemy invincible until HurtOverDoThing clears it.
					this.isInvincible = true;
					//残肢不能有碰撞
					for (int i = 0; i < leftLegCollider.Length; i++)
					{
						leftLegCollider[i].enabled = false;
					}

					ResourcePool.Instance.Spawn(GameManager.instance.legArmBrokenEffect, ap.hitPoint, Quaternion.identity);

					// Hurt variant 4 plays during 出场 or 起身, or for a surviving 胖普通怪.
					if (this.curState == EnemyState.出场 || this.curState == EnemyState.起身 || (curMonsterId == MonsterId.胖普通怪 && !this.isWillDead))
					{
						curHurtI = 4;
						ChangerEnemyState(EnemyState.受伤);
					}

				}

				break;
			case EnemySite.RightLeg:
				if (rightLegTf && rightLegTf.gameObject.activeSelf && rightLegHp <= 0)
				{
					Singleton<UIManager>.mInstance.panelGame.SetCreatHurtMess(ap.hitPoint, headPoint);
					TaskManager.instence.curShotLegsNum += 1;

					isLegBroken = true;
					isInvincible = true;


					if (GetComponent<SkinnedMeshCombine>() != null)
					{
						DestroyImmediate(rightLegTf.gameObject);
						GetComponent<SkinnedMeshCombine>().Combine();
					}
					else
					{
						rightLegTf.gameObject.SetActive(false);
					}
					//残肢不能有碰撞
					for (int i = 0; i < rightLegCollider.Length; i++)
					{
						rightLegCollider[i].enabled = false;
					}

					ResourcePool.Instance.Spawn(GameManager.instance.legArmBrokenEffect, ap.hitPoint, Quaternion.identity);


					if (this.curState == EnemyState.出场 || this.curState == EnemyState.起身 || (curMonsterId == MonsterId.胖普通怪 && !this.isWillDead))
					{
						curHurtI = 4;
						ChangerEnemyState(EnemyState.受伤);
					}

				}
				break;
			case EnemySite.Helmet:
				// When the helmet runs out of HP while still shown, MonsterHelmet takes it from
				// the enemy's position.
				if (helmetTf.gameObject.activeSelf && helmetHp <= 0)
				{
					helmetTf.GetComponent<MonsterHelmet>().SetInit(curTransform.position);
				}
				break;
		}
	}
	//检测受伤类型
	void CheckHurtType(AttackParam ap)
	{
		// Maps the hit site to curHurtI: head 1, left arm 2, right arm 3, a just-emptied leg 4,
		// body 1–3 or 5–7.
		switch (ap.enemySite)
		{
			case EnemySite.Head: 
				curHurtI = 1;
				break;
			case EnemySite.LeftArm:
				curHurtI = 2;
				break;
			case EnemySite.RightArm: 
				curHurtI = 3;
				break;
			case EnemySite.LeftLeg:
				if (leftLegTf.gameObject.activeSelf && leftLegHp <= 0)
				{
					curHurtI = 4;
				}
				else
				{
					// Leg hits that don't take the leg off return with no hurt state and skip the
					// grenade override below.
					return;
				}
				break;
			case EnemySite.RightLeg:
				if (rightLegTf.gameObject.activeSelf && rightLegHp <= 0)
				{
					curHurtI = 4;
				}
				else
				{
					return;
				}
				break;
			case EnemySite.Body:
				if (ap.gunType == GameGunType.电枪 || ap.gunType == GameGunType.机关枪)
				{
					// Random.Range with ints excludes the upper bound, giving 1–3 here and 5–7
					// below.
					curHurtI = UnityEngine.Random.Range(1, 4);
				}
				else
				{
					curHurtI = UnityEngine.Random.Range(5, 8);

					// Heavy body hits start a knockback at speed 3 unless one is already running
					// or the enemy is against a wall.
					if (!isForceMove && !isColliderOnWall)
					{
						isForceMove = true;
						forceSpeed = 3;
					}
				}
				break;
		}
        if (ap.gunType == GameGunType.榴弹枪)
        {
            // Grenade hits always use variants 5–7, overriding the site choice.
            curHurtI = UnityEngine.Random.Range(5, 8);
        }

		ChangerEnemyState(EnemyState.受伤);
	}






    //杀死敌人
	void SetDeadType(AttackParam ap)
	{
		// Frozen or leg-broken enemies skip the death animation and go straight to 销毁; frozen ones
		// also spawn ice shards.
		if (this.isBeForzen || isLegBroken)
		{
			if (isBeForzen)
			{
                //播放冰冻死亡的动画
                ResourcePool.Instance.Spawn(GameManager.instance.iceEnemyDeadEffect, ap.hitPoint, Quaternion.identity);
            }
			ChangerEnemyState(EnemyState.销毁);
		}
		else
		{

            // Death animation range: pistol 0–3, rifle or shotgun 4–6, machine gun 0–6. Other gun
            // types keep the previous curDeadI.
            switch (ap.gunType)
            {
				case GameGunType.普通手枪:
					curDeadI = UnityEngine.Random.Range(0, 4);
					break;
				case GameGunType.步枪:
				case GameGunType.散弹枪:
					curDeadI = UnityEngine.Random.Range(4, 7);
					break;
				case GameGunType.机关枪:
					curDeadI = UnityEngine.Random.Range(0, 7);
					break;
            }
			ChangerEnemyState(EnemyState.死亡);
		}
	}

	//增加撞墙后退
	bool isForceMove;
	float forceSpeed = 0;
	/// <summary>
	/// Pushes the enemy backward along its local forward axis and slows the push by 10 units per
	/// second squared. Example: a start speed of 3 lasts 0.3 s and covers about 0.45 units.
	/// Touching a wall ends it at once.
	/// </summary>
	void SetEnemyAddForce()
	{
		if (isForceMove)
		{
			if (this.isColliderOnWall)
			{
				isForceMove = false;
				forceSpeed = 0;
			}
			else
			{
				curTransform.Translate(Vector3.forward * -forceSpeed * Time.deltaTime);

				forceSpeed -= 10 * Time.deltaTime;
				if (forceSpeed <= 0)
				{
					isForceMove = false;
					forceSpeed = 0;
				}
			}
		}
	}

	public override void HurtOverDoThing()
	{
		base.HurtOverDoThing();

        if (target != null)
		{
			// If the target moved out of attackRadius while the enemy was parked, the enemy goes
			// back to walking and pathing.
			if ((Vector3.Distance(target.position, curTransform.position) > this.attackRadius) && this.isArriveGoal)
			{
				this.isArriveGoal = false;

				ChangerEnemyState(EnemyState.行走);
				if (!agent.enabled)
				{
					obstacle.enabled = false;
					agent.enabled = true;
				}
			}

		}

		// Ends the invincibility granted when a leg breaks.
		if (isInvincible)
		{
			isInvincible = false;
		}
	}

	public override void SetMoveSpeed(float speed)
	{
		base.SetMoveSpeed(speed);

        // The agent reads curMoveSpeed after the base call; acceleration is set to the same value.
        agent.speed = curMoveSpeed;
		agent.acceleration = curMoveSpeed;
	}
}
