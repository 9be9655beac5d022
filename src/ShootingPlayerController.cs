/*
 * Singleton player shooter that drives a per-frame state machine: Wait, then ToAim, then Aim, then
 * Fire, then BulletFly, then optionally ShowHitPos, then LoadBullet, then back to Wait. Touch
 * input or AIAim starts the ToAim coroutine, which tweens the gun and cameras and then enters Aim.
 * Fire builds a FireData, either by raycasting for the player or by a weighted ring pick for the
 * AI, passes it to the gun and raises onFire. BulletFly may slow Time.timeScale and chase the
 * bullet with the main camera. m_gamingStatus, m_fireData and the global time scale are shared by
 * Update, SetGamingStatus and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootingPlayerController : Cyvotor_ComponentSingletonObject<ShootingPlayerController>
{
    public enum PlayerGamingStatus
    {
        Load,
        Wait,
        ToAim,
        Aim,
        Fire,
        BulletFly,
        ShowHitPos,
        LoadBullet
    }
	
	public delegate void OnPlayerGamingStatusChange(PlayerGamingStatus changeStatus);
	public OnPlayerGamingStatusChange onPlayerGamingStatusChange;
	public delegate void OnFire(FireData data);
    public OnFire onFire;

	public delegate void OnResetPlayer();
	public OnResetPlayer onResetPlayer;
	public delegate void OnBeingAttacked();
	public OnBeingAttacked onBeingAttacked;
	
	#region Attributes
	[Header("Attributes")]
	[SerializeField]
	private PlayerGamingStatus m_gamingStatus = PlayerGamingStatus.Wait;
	[SerializeField]
	private int m_life = 100;
	/// <summary>
	/// Default field of view, restored on both cameras by ResetPlayer.
	/// </summary>
	private float standardField = 45;
	/// <summary>
	/// Lowest field of view the zoom can reach, and the value forced when useMaxZoom is set.
	/// </summary>
	private float maxZoom = 2;
	/// <summary>
	/// Seconds the player may aim before Update fires automatically.
	/// </summary>
	private float aimTime = 20;
	/// <summary>
	/// Overwritten in AIAim with a random 2 to 7 seconds.
	/// </summary>
	private float aiAimTime = 5;
	public PlayerGamingStatus gamingStatus
    {
        get { return m_gamingStatus; }
    }
	
	public int life
    {
        get { return m_life; }
    }
	#endregion
	
	#region Weapon
	[Header("Weapon")]
	public ShootingGun gunControllerPrefab;
	public ShootingRedDot redDotPrefab;
	public ShootingBullet bulletPrefab;
	private ShootingGun m_gunController;
	public ShootingGun gunController
    {
        get { return m_gunController; }
    }
	
	private ShootingRedDot m_redDot;
	
	public ShootingRedDot redDot
    {
        get { return m_redDot; }
    }
	#endregion
	
	#region Camera
	private Transform cameraView;
	private Transform gunRoot;
	[Header("Camera")]
	[SerializeField]
	private Camera m_mainCamera;
	[SerializeField]
	private Camera m_gunCamera;
	public Camera mainCamera
    {
        get { return m_mainCamera; }
    }
	public Camera gunCamera
    {
        get { return m_gunCamera; }
    }
	private ShootingBullet currentFireBullet;
	private FireData m_fireData;
	public FireData fireData
    {
        get { return m_fireData; }
    }
	private bool m_isSlowMotion;
	private bool isRotateView
    {
        get { 
			// View rotation is blocked for the AI and while a shot is being resolved. This turns
			// RotateView and ResetView into no-ops in those states.
			if (isAIControl || gamingStatus == PlayerGamingStatus.BulletFly || gamingStatus == PlayerGamingStatus.ShowHitPos || gamingStatus == PlayerGamingStatus.Fire || gamingStatus == PlayerGamingStatus.Load) return false;
			return true;
		}
    }
	private float aimStartTime;
	public float getAimValue
    {
        get { 
			// Falls linearly from 1 at aim start to 0 after aimTime, and goes negative after that.
			// For example, 5 s into a 20 s aim gives 0.75.
			float aimValue = (Time.time - aimStartTime) / aimTime;
			return 1-aimValue;
		}
    }
	private Vector3 mainCameraStartPosition;
	#endregion
	
	#region AI
	private bool m_isAIControl;
	public bool isAIControl
	{
		get {return m_isAIControl;}
	}
	
	public bool isPlayerControlStatus
	{
		get 
		{
			if (gamingStatus == PlayerGamingStatus.Wait ||gamingStatus == PlayerGamingStatus.ToAim ||gamingStatus == PlayerGamingStatus.Aim )
			{
				return true;
			}
			return false;
		}
	}
	#endregion
	
	#region Bouns
	private bool m_useClearWind;
	public bool useClearWind
	{
		get {return m_useClearWind;}
		set
		{
			m_useClearWind = value;
		}
	}
	
	private bool m_useMaxZoom;
	public bool useMaxZoom
	{
		get {return m_useMaxZoom;}
		set
		{
			m_useMaxZoom = value;
		}
	}
	
	private bool m_useScoreBouns;
	public bool useScoreBouns
	{
		get {return m_useScoreBouns;}
		set
		{
			m_useScoreBouns = value;
		}
	}
	#endregion
	
	#region Audio
	[Header("Audio")]
	public AudioSource breatheAudio;
	#endregion
	
	void Start()
    {
		SetInstance(this);
		// Inspector prefabs are overridden by the GameController static prefabs when those are
		// set. The gun is spawned under CameraView/Gun, and the red dot is spawned under the gun's
		// redDotPosition, both at zero local pose.
		mainCameraStartPosition = mainCamera.transform.localPosition;
		cameraView = transform.Find("CameraView");
		if (cameraView != null) gunRoot = cameraView.Find("Gun");
		if (GameController.gunPrefab != null) gunControllerPrefab = GameController.gunPrefab;
		if (GameController.redDotPrefab != null) redDotPrefab = GameController.redDotPrefab;
		if (GameController.bulletPrefab != null) bulletPrefab = GameController.bulletPrefab;
		if (gunRoot != null)
		{
			GameObject gun = GameObject.Instantiate(gunControllerPrefab.gameObject,gunRoot);
			gun.transform.localPosition = gun.transform.localEulerAngles = Vector3.zero;
			m_gunController = gun.GetComponent<ShootingGun>();
			GameObject redDot = GameObject.Instantiate(redDotPrefab.gameObject,gunController.redDotPosition);
			redDot.transform.localPosition = redDot.transform.localEulerAngles = Vector3.zero;
			m_redDot = redDot.GetComponent<ShootingRedDot>();
			m_gunController.bullet = bulletPrefab;
		} else
		{
			gameObject.SetActive(false);
			Debug.LogError("Can't find GunRoot");
		}
		ResetPlayer();
    }
	
	/// <summary>
	/// The status is stored before the side effects run, so the ResetPlayer call made for Wait
	/// already sees Wait. The change callback runs last, on every call, even when the status is
	/// unchanged.
	/// </summary>
	public void SetGamingStatus(PlayerGamingStatus setStatus)
	{
		m_gamingStatus = setStatus;
		switch (setStatus)
		{
			case PlayerGamingStatus.Wait:
				ResetPlayer();
				break;
			case PlayerGamingStatus.ToAim:

				if (!isAIControl) breatheAudio.Play();
				
				break;
			case PlayerGamingStatus.Fire:
				breatheAudio.Stop();
				break;
			case PlayerGamingStatus.BulletFly:
				
				if (m_isSlowMotion)
				{
					gunRoot.gameObject.SetActive(false);
					// Slow motion hides the gun and moves the camera beside the muzzle. It uses a
					// wider offset only when no bullets remain in a bullet-limited level.
					Time.timeScale = 0.01f;

					Vector3 preGunPos = gunController.firePosition.position;
					Vector3 aimSlowPos = preGunPos + Vector3.left * 0.6f + Vector3.forward * 1 + Vector3.up * 0.6f;
					
					if (GameController.instance != null)
					{
						int bulletCount = GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount;
					
						if (bulletCount > 0 ||  GameController.instance.gameLevel.limitType == ShootingGameLimitType.Time)
						aimSlowPos = preGunPos+ Vector3.left*0.3f + Vector3.up*0.3f - Vector3.forward*0.4f;
				
					}

					mainCamera.transform.position = aimSlowPos;
					mainCamera.fieldOfView = standardField;
				}
				break;
			case PlayerGamingStatus.ShowHitPos:
				// Puts the camera 3 units from the last hit target, along its current line, then
				// restores normal time. The coroutine returns to LoadBullet after 2 s.
				if (fireData.targets.Count>0)
	        	{
		        	Transform trans = fireData.targets[fireData.targets.Count-1].transform;
		        	mainCamera.transform.position = trans.position + (mainCamera.transform.position-trans.position).normalized*3f;
	        	}

	        	Time.timeScale = 1f;
				StartCoroutine(ShowHitPosition(2f));
				
				break;
		}

		if (onPlayerGamingStatusChange!=null)
		{
			onPlayerGamingStatusChange(setStatus);
		}
	}
	
	// Update is called once per frame
	void Update()
    {

		// A zero time scale is treated as paused, and no state advances.
		if (Time.timeScale == 0) return;
        
		switch (gamingStatus)
		{
			case PlayerGamingStatus.Load:
				SetGamingStatus( PlayerGamingStatus.Wait );
				break;
			case PlayerGamingStatus.Wait:	
				if (GameSettingController.inter.gameOperatingType == GameOperatingType.Touch)
				{
					if (Input.GetMouseButtonDown(0) && !PointerOverUI())
					{
						Aim();
					}
				}		
				
				break;
			case PlayerGamingStatus.ToAim:
			
				if (GameSettingController.inter.gameOperatingType == GameOperatingType.Touch)
				{		
					if (Input.GetMouseButtonUp(0))
					{
						SetGamingStatus(PlayerGamingStatus.Wait);
					}
					
					// Release or a pointer moving onto UI cancels the aim. Wait runs ResetPlayer,
					// which also stops the ToAim coroutine.
					if (PointerOverUI())
					{
						SetGamingStatus(PlayerGamingStatus.Wait);
					}
				}
				
				break;
			case PlayerGamingStatus.Aim:
				if (!isAIControl)
				{
					// Fire data is rebuilt every frame while aiming. The shot fires on release, or
					// automatically once aimTime has passed.
					m_fireData = GetFrieData();
					if ((Time.time - aimStartTime) < aimTime)
					{
						if (GameSettingController.inter.gameOperatingType == GameOperatingType.Touch)
						{
							if (Input.GetMouseButtonUp(0))
							{
								Fire();
							}
						}
					} else
					{
						Fire();
					}
				} else
				{
					// The AI fires after its random aim time. Until then it points the gun at the
					// target setting's moving transform.
					if ((Time.time - aimStartTime) >= aiAimTime)
					{
						Fire();
					}else
					{
						Transform moveTran = GameController.instance.targetSetting.moveTran;
						if (moveTran != null) gunController.transform.LookAt(moveTran);
					}
				}
				
				break;
			case PlayerGamingStatus.Fire:
				if (!isAIControl)
				{
					PlayerFire();
				} else
				{
					AIFire();
				}
				// Fire and BulletFly happen in the same frame, so the Fire state never lasts past
				// one Update.
				SetGamingStatus(PlayerGamingStatus.BulletFly);
				break;
			case PlayerGamingStatus.BulletFly:
				
				if (m_isSlowMotion)
				{
					// Time scale grows by 5% per frame, capped at 0.05. From 0.01 it reaches the
					// cap after about 33 frames.
					Time.timeScale += 0.05f * Time.timeScale;
					Time.timeScale = Time.timeScale >0.05f?0.05f:Time.timeScale;
					
					if (currentFireBullet.isHit)
					{
						SetGamingStatus(PlayerGamingStatus.ShowHitPos);
					} else
					{
						Vector3 bulletMove = currentFireBullet.transform.position;

						// The camera follows only after the bullet is farther from the player than
						// the camera is. It eases toward a point 1 unit behind the bullet, offset
						// up and left.
						if ((mainCamera.transform.position-transform.position).magnitude < (bulletMove-transform.position).magnitude)
						{
							Vector3 setCameraPos = (transform.position - bulletMove).normalized*1 + bulletMove + Vector3.up*0.3f + Vector3.left*0.2f;
							mainCamera.transform.position += (setCameraPos - mainCamera.transform.position)*Time.deltaTime*40f;
						}
						
						mainCamera.transform.LookAt(bulletMove);	
					}
				}else
				{
					// Without slow motion, a hit goes straight to LoadBullet and skips ShowHitPos.
					if (currentFireBullet.isHit) SetGamingStatus(PlayerGamingStatus.LoadBullet);
				}
				
				break;
			case PlayerGamingStatus.ShowHitPos:
				if (fireData.targets.Count>0)
	        	{
		        	Transform trans = fireData.targets[fireData.targets.Count-1].transform;
		        	mainCamera.transform.LookAt(trans);
	        	}
				
				break;
			case PlayerGamingStatus.LoadBullet:
				// Wait already calls ResetPlayer. NextRound runs after the player is fully reset.
				SetGamingStatus(PlayerGamingStatus.Wait);
				ResetPlayer();
				ResetView();
				if (GameController.instance != null)
				{	
					GameController.instance.NextRound();
				}
				break;
		}
		
		if (GameSettingController.inter.gameOperatingType == GameOperatingType.Touch)
		{
			if (gamingStatus == PlayerGamingStatus.Wait ||
				gamingStatus == PlayerGamingStatus.ToAim ||
				gamingStatus == PlayerGamingStatus.Aim)
			{
				if (Input.GetMouseButtonDown(0) && !PointerOverUI())
				{
					StartRotateView();
				}
				
				if (Input.GetMouseButton(0))
				{
					// Scales drag to a 512-pixel-wide reference. On a 1024-wide screen, a 100 px
					// drag becomes 100 × 0.5 × 0.5 = 25.
					float screenScale = 512f / Screen.width;
					Vector3 changeValue = (Input.mousePosition - inputMousePosition) * screenScale * 0.50f;
					inputMousePosition = Input.mousePosition;
					RotateView(changeValue);
				}
			}
		}

		if (isAIControl)
		{
			// Outside the shot display, the AI keeps the camera on the moving target and zeroes
			// both view rotations.
			if (gamingStatus != PlayerGamingStatus.BulletFly && gamingStatus != PlayerGamingStatus.ShowHitPos)
			{
				Transform moveTran = GameController.instance.targetSetting.moveTran;
				mainCamera.transform.LookAt(moveTran);
				cameraView.localEulerAngles = Vector3.zero;
				transform.localEulerAngles = Vector3.zero;
			}
		}
		
	}
	
	private bool PointerOverUI()
    {
		// With no EventSystem in the scene, the pointer is never treated as over UI.
		if (EventSystem.current == null) return false;
		
            if (EventSystem.current.IsPointerOverGameObject()) return true;
		
		return false;
    }
	
	public void Fire()
	{
		SetGamingStatus(PlayerGamingStatus.Fire);
	}
	
	void AIFire()
	{
		// The AI shot comes from a chosen ring rather than a raycast.
		m_fireData = GetBattleFireData();
		currentFireBullet = gunController.Fire(fireData);
		
		if (onFire != null)
        {
        	onFire(fireData);
        }
		
		CalculatingRecoil();
	}

	void PlayerFire()
	{
		m_fireData = GetFrieData();
		currentFireBullet = gunController.Fire(fireData);
		
		// Slow motion is set when the first target is an organ whose character's GetHitLife
		// returns zero or less. It is also set when bulletLimit minus fireCount equals 1.
		if (m_fireData != null && m_fireData.targets.Count>0)
		{
			ShootingTarget target = fireData.targets[0];
			
				if (target.targetType == ShootingTargetType.Organs)
				{
					ShootingCharacters character = target.GetComponentInParent<ShootingCharacters>();
					
					if (character.GetHitLife(target)<=0)
					{
						m_isSlowMotion = true;
					}else
					{
						m_isSlowMotion = false;
					}
				}
		}

		int bulletCount = GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount;
		
		if (bulletCount == 1) m_isSlowMotion = true;
			
		if (onFire != null)
        {
        	onFire(fireData);
        }
		
		CalculatingRecoil();
	}
	

	void CalculatingRecoil()
	{
		// This runs while the status is Fire, when isRotateView is false. ResetView therefore
		// returns at once, and the 0.4 pitch shift shows on the next RotateView call.
		rotateViewY -= 0.4f;	
		ResetView();
	}

	private FireData GetFrieData()
	{
		
			// Assigns m_fireData first, so every fireData reference below writes into this new
			// object.
			m_fireData = new FireData();
	        fireData.firePlayer = this;
	        fireData.firePosition = gunController.firePosition.position;
			
			ShootingWind wind = null;
			if (GameController.instance != null) wind = GameController.instance.gameWind;
			// The ray follows the camera forward times 200 plus wind, scaled down by the bullet's
			// windResistance percent. For example, a resistance of 25 keeps 75% of the wind.
			Vector3 force = mainCamera.transform.forward*200;
			if (wind!=null)
			{
				Vector3 windForce = wind.direction * wind.intensity;
				windForce *= 1-(bulletPrefab.windResistance.value/100);
				force += windForce;
			}
		
			Ray ray = new Ray(mainCamera.transform.position,force);
	    	
			// RaycastAll returns hits in no set order, so they are insertion-sorted by distance
			// from the camera.
			RaycastHit[] rayHits = Physics.RaycastAll(ray);
			if (rayHits.Length>0)
			{	
				List<RaycastHit> hitSort = new List<RaycastHit>();
				for (int i = 0; i < rayHits.Length; i++)
				{
					RaycastHit currentHit = rayHits[i];
					if (hitSort.Count <= 0)
					{
						hitSort.Add(currentHit);	
					}else
					{
						float dis = Vector3.Distance(currentHit.point,mainCamera.transform.position);
						for (int j = 0; j < hitSort.Count; j++)
						{
							RaycastHit sortHit = hitSort[j];
							float sortDis = Vector3.Distance(sortHit.point,mainCamera.transform.position);
							if (dis < sortDis)
							{
								hitSort.Insert(j,currentHit);
								break;
							} else if (j == hitSort.Count -1)
							{
								hitSort.Add(currentHit);
								break;
							}
						}
					}
				}
				
				rayHits = hitSort.ToArray();
				
				bool isHitTarget = false;
				for (int i = 0; i < rayHits.Length; i++)
				{
					RaycastHit rayHit = rayHits[i];
					ShootingTarget target = rayHit.collider.GetComponent<ShootingTarget>();
					
					if (target != null)
					{
						isHitTarget = true;
						
						// Each target records its local hit point and adds its ring to the total.
						// A target that is not a puncture type ends the walk.
						fireData.targets.Add(target);
						fireData.targetPositions.Add(target.transform.InverseTransformPoint(rayHit.point));
						fireData.ring += target.GetRing(rayHit.point);
						
						if (!target.isPuncture)
						{
							break;
						}
					}else if (fireData.targetPositions.Count <= 0)
					{
						
						Vector3 targetPos = rayHit.point;
						
						if ((rayHit.point - mainCamera.transform.position).magnitude > 50)
						{
							targetPos = (rayHit.point - mainCamera.transform.position).normalized*50;
							targetPos += mainCamera.transform.position;
						}
						
						fireData.targetPositions.Add(targetPos);
						return fireData;
					}
				}
				
				if (isHitTarget) return fireData;
			}
			
			// With no hits, the miss point is 50 units along the camera forward, not along the
			// wind-bent ray.
			Vector3 pos = mainCamera.transform.position+mainCamera.transform.forward*50f;
			fireData.targetPositions.Add(pos);
			return fireData;
			
	} 
	
	private FireData GetBattleFireData()
	{
		
		m_fireData = new FireData();
	    fireData.firePlayer = this;
	    fireData.firePosition = gunController.firePosition.position;
		
		// Uses the first child target whose GetRingPosition is nonzero. If none qualifies, the
		// FireData has no targets and isMiss is true.
		ShootingTarget[] targets = GameController.instance.targetSetting.GetComponentsInChildren<ShootingTarget>();
		
		int aiFireRing = GetAIFireRing();
		
		if (targets.Length > 0)
		{
			for (int i = 0; i < targets.Length; i++)
			{
				ShootingTarget target = targets[i];
				Vector3 aiPos = target.GetRingPosition(aiFireRing);
				Debug.Log("AIFireRing:" + aiFireRing);
				if (aiPos != Vector3.zero)
				{
					fireData.targets.Add(target);
					fireData.targetPositions.Add(target.transform.InverseTransformPoint(aiPos));
					fireData.ring = aiFireRing;
					break;
				}
				
			}
		}
		
		return fireData;
	}

	/// <summary>
	/// Weighted random ring. Higher levelID shrinks the weights of the 7, 8 and 9 outcomes and
	/// grows the top one. Level 1: 0.89, 1.125, 1.43, 0.83. Each band returns its own ring, and a
	/// draw at or below the low bound returns 7.
	/// </summary>
	private int GetAIFireRing()
	{
		
		float level = GameController.instance.gameLevel.levelID;
		float ringSeven = 8/(level*level + 8);
		float ringEight = 9/(level*level + 7);
		float ringNine = 10/(level*level + 6);
		float ringTen = (level*2 + 8)/12;
		float count = ringSeven + ringEight + ringNine +ringTen;
		
		float random = UnityEngine.Random.Range(0,count);
		Debug.Log("Total:"+count + "  Pro:" + random);
		// For level 1, a draw above about 3.44 gives 10, above 2.01 gives 9, and above 0.89 gives
		// 8. At level 3 the weights are 0.47, 0.56, 0.67 and 1.17, so the chance of 10 rises from
		// about 19% to about 41%.
		if (random > (count-ringTen))
		{
			return 10;
		}else if (random > (count-ringTen-ringNine))
		{
			return 9;
		}else if (random > (count-ringTen-ringNine-ringEight))
		{
			return 8;
		}else if (random > (count-ringTen-ringNine-ringEight-ringSeven))
		{
			return 7;
		}else
		{
			return 7;
		}
	}


	
	private float rotateViewX=0;
	private float rotateViewY=0;
	/// <summary>
	/// Cursor position from the last frame, used to compute per-frame drag deltas.
	/// </summary>
	private Vector3 inputMousePosition = Vector3.zero;
	/// <summary>
	/// Sums all drag deltas since StartRotateView. RotateView applies the total each frame, so a
	/// held drag keeps turning the view.
	/// </summary>
	private Vector3 changeValue = Vector3.zero;
	public void StartRotateView()
	{
		if (!isRotateView) return;
		
			inputMousePosition = Input.mousePosition;
			changeValue = Vector3.zero;
	}
	
	public void RotateView(Vector3 rotateSpeed)
	{
		
		if (!isRotateView) return;
		
		float leftOffset = -60;
		float rightOffset = 60;
		float upOffset = -50;
		float downOffset = 20;
		
			// Yaw is applied to this transform and pitch to cameraView. Yaw is clamped to -60..60
			// degrees and pitch to -50..20.
			changeValue += rotateSpeed;
		
		rotateViewX += changeValue.x*Time.deltaTime*0.3f;
		rotateViewY -= changeValue.y*Time.deltaTime*0.3f;
		
		rotateViewX = rotateViewX>rightOffset?rightOffset:rotateViewX;
		rotateViewX = rotateViewX<leftOffset?leftOffset:rotateViewX;
		rotateViewY = rotateViewY>downOffset?downOffset:rotateViewY;
		rotateViewY = rotateViewY<upOffset?upOffset:rotateViewY;
		
        cameraView.localEulerAngles = new Vector3(rotateViewY, 0f, 0f);
        transform.localEulerAngles = new Vector3(0f, rotateViewX, 0f);

		
	}
	
	public void ResetView()
	{
		if (!isRotateView) return;
		
		RotateView(Vector3.zero);

	}
	
	public void AIAim()
	{
		// Does not set ToAim itself. ToAim(true) sets the AI flag, and the status only changes
		// when Aim is reached.
		aiAimTime = UnityEngine.Random.Range(2f,7f);
		StartCoroutine(ToAim(true));
	}

    public void Aim()
	{
		if (isAIControl) return;
		
		SetGamingStatus(PlayerGamingStatus.ToAim);
		StartCoroutine(ToAim(false));
	}
	
	public void CancelAim()
	{
		// Stops the ToAim and ShowHitPosition coroutines before resetting to Wait.
		StopAllCoroutines();
		SetGamingStatus(PlayerGamingStatus.Wait);
	}
	
	IEnumerator ToAim( bool isAI )
    {
		// Stays set until ResetPlayer clears it, and it gates input, rotation and the fire path.
		m_isAIControl = isAI;
		
		if (!isAI)
		{
			gunController.GetComponent<GunToAimTween>().Play(0.7f,gunCamera,redDot.lens.transform,false);
			redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().Play();
		}else
		{
			// The AI waits 0.4 s before its gun tween. The player's tween starts at once.
			yield return new WaitForSeconds(0.4f);
			gunController.GetComponent<GunToAimTween>().Play(0.7f,gunCamera,redDot.lens.transform,true);
		}
		
		Cyvotor_AudioManager.inter.Play(gunController.loadBulletAudio);
		
		yield return new WaitForSeconds(0.7f);
		
		if (!isAI)
       	{
			// Maps the red dot zoom percent onto a field of view between 45 and 14. For example,
			// zoom 50 gives 29.5. The result is clamped at maxZoom and forced to maxZoom by
			// useMaxZoom.
			float zoomValue = (standardField-14)*(1-(redDot.zoom.value/100f))+14;
			zoomValue = zoomValue<maxZoom?maxZoom:zoomValue;
			if (useMaxZoom)
			{
				zoomValue = maxZoom;
			}
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().animationTime = 0.7f;
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(standardField, zoomValue);
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().Play();
			
			// Gun camera field of view scales with aspect ratio. A 1920×1080 screen gives 0.5625 ×
			// 13.5 ≈ 7.6.
			float aimOffset = (float)Screen.height / Screen.width * 13.5f;
				
			gunCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(standardField, aimOffset);
			gunCamera.GetComponent<Cyvotor_TweenRuntime>().Play();

			yield return new WaitForSeconds(0.7f);
        }
        
        SetGamingStatus(PlayerGamingStatus.Aim);
		// The aim timer starts only once Aim is set, after the full tween time.
		aimStartTime = Time.time;
		
	}
	
	IEnumerator ShowHitPosition(float waitTime)
	{
		
		mainCamera.GetComponent<CameraShake>().ToShake();
		// The wait runs in scaled time, after ShowHitPos has restored a time scale of 1.
		yield return new WaitForSeconds(waitTime);
		SetGamingStatus(PlayerGamingStatus.LoadBullet);
	}
	
	public void ResetPlayer()
	{
		// Restores time, camera poses, field of view and tweens, and shows the gun again after
		// slow motion. It then clears the AI and slow-motion flags.
		StopAllCoroutines();
        
		Time.timeScale = 1;
        mainCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        mainCamera.fieldOfView = standardField;
        mainCamera.transform.localPosition = mainCameraStartPosition;
        mainCamera.transform.localEulerAngles = Vector3.zero;
        gunRoot.gameObject.SetActive(true);
		
		redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
		redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().PlayAtTime(0);
        gunCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        gunCamera.fieldOfView = standardField;
		
        gunController.transform.parent = gunRoot;
		gunController.GetComponent<GunToAimTween>().ResetPoses();
		breatheAudio.Stop();
		m_isAIControl = false;
		m_isSlowMotion = false;
		
		// Sets Wait directly, without raising onPlayerGamingStatusChange. Only onResetPlayer
		// fires.
		if (gamingStatus != PlayerGamingStatus.Wait) m_gamingStatus = PlayerGamingStatus.Wait;
		
		if (onResetPlayer!=null) onResetPlayer();
	}
	
}
