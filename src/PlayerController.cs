using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// The runner of the run scene. It runs forward at GameData's speed, changes lane, jumps and rolls
/// on swipes, picks up the items it touches, runs the timed power-ups and sets GameData's player
/// states. Main lanes are always the three of RoadConst; a side lane is open when the current
/// road's SecondaryType has it, and running on a side lane is the fly state.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public enum DirectionInput
	{
		Left,
		Right,
		Up,
		Down
	}

	public static PlayerController Instance;

	public PlayerParticleManager playerParticleManager;

	public ShadowController shadowController;

	/// <summary>
	/// Trigger volume with InvincibleCheck, switched on while invincible or speeding up.
	/// </summary>
	public GameObject invincibleCheck;

	/// <summary>
	/// Trigger volume with ReduceHideItem, stretched ahead of the player while obstacles are cleared.
	/// </summary>
	public GameObject reduceHideItem;

	/// <summary>
	/// Switched on for a new player's run.
	/// </summary>
	public GameObject newPlayerGuideCheck;

	/// <summary>
	/// The animator of the model SetModel puts under the player.
	/// </summary>
	public AnimatorManager animatorController { get; private set; }

	[HideInInspector]
	public RoadPosition CurRunRoadPosition = RoadPosition.MainMiddle;

	/// <summary>
	/// Swipes are read only while both touchInput and isCanTouch are true.
	/// </summary>
	[HideInInspector]
	public bool touchInput = true;

	[HideInInspector]
	public bool isCanTouch = true;

	/// <summary>
	/// While true, obstacles that are touched are hidden instead of hitting.
	/// </summary>
	[HideInInspector]
	public bool isReduceHideItem = false;

	private const MainType RoadMainType = MainType.Left_Middle_Right;
	private const float Gravity = 20f;
	private const float ChangeRoadSpeed = 12f;
	private const float RollTime = 0.7f;
	private const float RollHeight = 0.8f;
	private const float MagnetDistance = 10f;
	private const float RemoveObstacleDistance = 10f;
	private const float RemoveObstacleTime = 0.5f;
	private const float OpeningTime = 1f;

	private CharacterController character;
	private float standHeight;
	private Vector3 standCenter;

	private Transform modelTran;
	private int roleModelId;

	private float verticalSpeed;
	private bool isGrounded = true;
	private bool isWinShown;

	private Vector3 downPos;
	private bool isTouchDown;

	// Seconds left of each timed effect; they count down only while the run goes on.
	private float rollLeft;
	private float magnetLeft;
	private float fullPowerLeft;
	private float invincibleLeft;
	private float speedUpLeft;
	private float skillLeft;
	private float removeObstacleLeft;
	private PlayerParticleType skillParticle;

	void Awake()
	{
		Instance = this;
		character = GetComponent<CharacterController>();
		standHeight = character.height;
		standCenter = character.center;
	}

	/// <summary>
	/// Starts the run: GameData's run data, the selected model at the start of the road, and after
	/// the opening the run itself.
	/// </summary>
	public void Init()
	{
		GameData gameData = GameData.Instance;
		gameData.Init();

		transform.position = Vector3.zero;
		CurRunRoadPosition = RoadPosition.MainMiddle;
		verticalSpeed = 0;
		isGrounded = true;
		isWinShown = false;
		isTouchDown = false;
		touchInput = true;
		isCanTouch = true;
		isReduceHideItem = false;
		roleModelId = 0;
		rollLeft = magnetLeft = fullPowerLeft = invincibleLeft = speedUpLeft = skillLeft = removeObstacleLeft = 0;
		invincibleCheck.SetActive(false);
		reduceHideItem.SetActive(false);
		newPlayerGuideCheck.SetActive(PlayerData.Instance.GetNewPlayerState());

		gameData.CurPlayerFlyState = PlayerFlyState.Null;
		gameData.CurPlayerActionState = PlayerActionState.None;

		SetModel(gameData.selectedModelId);
		animatorController.Opening();
		StartCoroutine("StartRun");
	}

	IEnumerator StartRun()
	{
		yield return new WaitForSeconds(OpeningTime);

		GameData gameData = GameData.Instance;
		gameData.isStartRun = true;
		gameData.CurPlayerState = PlayerState.Running;
		// Raises GameStateChangeEvent now that the run has started.
		gameData.IsPause = false;
		gameData.StartUsePower();

		animatorController.StartRun();
		animatorController.RandomShowLittleAction();
		PlayerUI.Instance.ShowPlayerUI();
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.StartGame);

		if (PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0)
		{
			ShowProtectShield();
		}
		// The opening crazy run goes at the top speed.
		if (PlayerData.Instance.GetCrazyRunSkillState())
		{
			StartSpeedUp(GameData.CrazyRunTime, gameData.maxRunSpeed - gameData.origRunSpeed);
		}
	}

	void Update()
	{
		GameData gameData = GameData.Instance;

		// Clearing goes on after death too: the dead skill clears the road ahead for the reborn.
		if (removeObstacleLeft > 0 && !gameData.IsPause)
		{
			removeObstacleLeft -= Time.deltaTime;
			if (removeObstacleLeft <= 0)
			{
				reduceHideItem.SetActive(false);
				isReduceHideItem = false;
			}
		}

		if (!gameData.isStartRun || gameData.IsPause || gameData.IsDead)
		{
			return;
		}

		ReadSwipe();
		UpdateTimers(Time.deltaTime);
		Move(Time.deltaTime);
	}

	/// <summary>
	/// A press and a release of the mouse button (a finger) make a swipe; moves of 10 pixels or less
	/// on both axes are taps and are ignored.
	/// </summary>
	void ReadSwipe()
	{
		if (!touchInput || !isCanTouch)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			downPos = Input.mousePosition;
			isTouchDown = true;
		}
		if (Input.GetMouseButtonUp(0) && isTouchDown)
		{
			isTouchDown = false;
			Vector3 upPos = Input.mousePosition;
			if (Mathf.Abs(upPos.x - downPos.x) <= 10 && Mathf.Abs(upPos.y - downPos.y) <= 10)
			{
				return;
			}
			float angle = GetAngle(downPos, upPos);
			if (angle > -45 && angle < 45)
			{
				SetPlayerInput(upPos.x > downPos.x ? DirectionInput.Right : DirectionInput.Left);
			}
			else
			{
				SetPlayerInput(upPos.y > downPos.y ? DirectionInput.Up : DirectionInput.Down);
			}
		}
	}

	/// <summary>
	/// Slope angle of the swipe in degrees, -90 to 90: 0 for a flat swipe either way, positive when
	/// it rises to the right (or falls to the left), 90 for a straight swipe up or a tap.
	/// </summary>
	public static float GetAngle(Vector3 down, Vector3 up)
	{
		float dx = up.x - down.x;
		float dy = up.y - down.y;
		if (dx == 0)
		{
			return dy >= 0 ? 90f : -90f;
		}
		return Mathf.Atan(dy / dx) * Mathf.Rad2Deg;
	}

	public void SetPlayerInput(DirectionInput userInput)
	{
		GameData gameData = GameData.Instance;
		if (!gameData.isStartRun || gameData.IsPause || gameData.IsDead || gameData.isWin)
		{
			return;
		}
		switch (userInput)
		{
		case DirectionInput.Left:
			ChangeRoad(-1);
			break;
		case DirectionInput.Right:
			ChangeRoad(1);
			break;
		case DirectionInput.Up:
			Jump();
			break;
		case DirectionInput.Down:
			Roll();
			break;
		}
	}

	#region Move

	void Move(float deltaTime)
	{
		GameData gameData = GameData.Instance;
		if (gameData.CurRoad != null)
		{
			gameData.CurRoadHeight = gameData.CurRoad.transform.position.y;
		}
		float ground = gameData.CurRoadHeight;
		Vector3 pos = transform.position;
		Vector3 motion = Vector3.zero;

		// After a win the runner runs on out of the stopped camera; the distance no longer counts.
		motion.z = gameData.runSpeed * deltaTime;
		if (gameData.isWin)
		{
			if (!isWinShown)
			{
				isWinShown = true;
				animatorController.Win();
			}
		}
		else
		{
			gameData.RunDistance += motion.z;
		}

		motion.x = Mathf.MoveTowards(pos.x, RoadConst.GetCenterX(CurRunRoadPosition, RoadMainType), ChangeRoadSpeed * deltaTime) - pos.x;

		if (isGrounded && pos.y <= ground)
		{
			motion.y = ground - pos.y;
		}
		else
		{
			isGrounded = false;
			verticalSpeed -= Gravity * deltaTime;
			motion.y = verticalSpeed * deltaTime;
			if (pos.y + motion.y <= ground)
			{
				motion.y = ground - pos.y;
				Land();
			}
		}
		character.Move(motion);

		// A side lane that ends under the runner puts it back on the main road.
		if (IsSideRoad(CurRunRoadPosition) && !IsSideRoadOpen(CurRunRoadPosition))
		{
			RoadPosition side = CurRunRoadPosition;
			CurRunRoadPosition = MainRoadBeside(side);
			EndFly(side, false);
		}
	}

	void Land()
	{
		isGrounded = true;
		verticalSpeed = 0;
		if (GameData.Instance.CurPlayerState == PlayerState.Jump)
		{
			GameData.Instance.CurPlayerState = PlayerState.Running;
		}
	}

	/// <summary>
	/// direction is -1 for left and 1 for right. A move off the road's edge lanes is ignored.
	/// </summary>
	void ChangeRoad(int direction)
	{
		RoadPosition target = RoadConst.GetRoadPosition(CurRunRoadPosition, RoadMainType, RoadSecondaryType(), direction);
		if (target == RoadPosition.Null)
		{
			return;
		}
		RoadPosition from = CurRunRoadPosition;
		CurRunRoadPosition = target;

		// Obstacles met during the turn window are kicked aside (ObstacleBase).
		GameData.Instance.CurPlayerActionState = direction < 0 ? PlayerActionState.TurnLeft : PlayerActionState.TurnRight;
		TurnDirectionController.Instance.TurnDirection();

		if (IsSideRoad(target))
		{
			StartFly(target);
		}
		else if (IsSideRoad(from))
		{
			EndFly(from, false);
		}
		else if (direction < 0)
		{
			animatorController.TurnLeft();
		}
		else
		{
			animatorController.TurnRight();
		}
	}

	void Jump()
	{
		if (!isGrounded || IsSideRoad(CurRunRoadPosition))
		{
			return;
		}
		if (rollLeft > 0)
		{
			EndRoll();
		}
		isGrounded = false;
		verticalSpeed = GameData.JumpVolue;
		GameData.Instance.CurPlayerState = PlayerState.Jump;
		animatorController.Jump();
	}

	/// <summary>
	/// The roll lowers the collider for RollTime; rolling in the air drops the runner fast.
	/// </summary>
	void Roll()
	{
		if (IsSideRoad(CurRunRoadPosition))
		{
			return;
		}
		if (!isGrounded)
		{
			verticalSpeed = -GameData.JumpVolue * 2f;
		}
		rollLeft = RollTime;
		character.height = RollHeight;
		character.center = new Vector3(standCenter.x, RollHeight / 2f, standCenter.z);
		GameData.Instance.CurPlayerState = PlayerState.Roll;
		animatorController.Roll();
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.Roll);
	}

	void EndRoll()
	{
		rollLeft = 0;
		character.height = standHeight;
		character.center = standCenter;
		playerParticleManager.StopPlayerParticle(PlayerParticleType.Roll);
		if (GameData.Instance.CurPlayerState == PlayerState.Roll)
		{
			GameData.Instance.CurPlayerState = PlayerState.Running;
		}
	}

	bool IsSideRoad(RoadPosition roadPosition)
	{
		return roadPosition == RoadPosition.SecondaryLeft || roadPosition == RoadPosition.SecondaryRight;
	}

	RoadPosition MainRoadBeside(RoadPosition side)
	{
		return side == RoadPosition.SecondaryLeft ? RoadPosition.MainLeft : RoadPosition.MainRight;
	}

	SecondaryType RoadSecondaryType()
	{
		RoadBase road = GameData.Instance.CurRoad;
		return road != null ? ItemGroupData.Instance.GetSecondaryType(road.itemGroupId) : SecondaryType.None;
	}

	bool IsSideRoadOpen(RoadPosition side)
	{
		SecondaryType secondaryType = RoadSecondaryType();
		return secondaryType == SecondaryType.All || secondaryType == (side == RoadPosition.SecondaryLeft ? SecondaryType.Left : SecondaryType.Right);
	}

	void StartFly(RoadPosition side)
	{
		GameData gameData = GameData.Instance;
		bool isLeft = side == RoadPosition.SecondaryLeft;
		if (rollLeft > 0)
		{
			EndRoll();
		}
		gameData.CurPlayerState = isLeft ? PlayerState.FlyLeft : PlayerState.FlyRight;
		gameData.CurPlayerFlyState = isLeft ? PlayerFlyState.BeforeFlyLeft : PlayerFlyState.BeforeFlyRight;
		if (isLeft)
		{
			animatorController.StartFlyLeft();
		}
		else
		{
			animatorController.StartFlyRight();
		}
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.Fly);
	}

	/// <summary>
	/// Ends the fly on the side lane `side`; CurRunRoadPosition is already the main lane. A break is
	/// the fly cut short by a hit.
	/// </summary>
	void EndFly(RoadPosition side, bool isBreak)
	{
		GameData gameData = GameData.Instance;
		bool isLeft = side == RoadPosition.SecondaryLeft;
		if (isBreak)
		{
			if (isLeft) animatorController.FlyLeftBreak(); else animatorController.FlyRightBreak();
		}
		else
		{
			if (isLeft) animatorController.AfterFlyLeft(); else animatorController.AfterFlyRight();
		}
		gameData.CurPlayerFlyState = isLeft ? PlayerFlyState.AfterFlyLeft : PlayerFlyState.AfterFlyRight;
		gameData.CurPlayerState = PlayerState.Running;
		playerParticleManager.StopPlayerParticle(PlayerParticleType.Fly);
	}

	/// <summary>
	/// A hit while flying on a side lane sends the runner back to the main lane beside it.
	/// </summary>
	public void TurnToMainRode()
	{
		if (!IsSideRoad(CurRunRoadPosition))
		{
			return;
		}
		RoadPosition side = CurRunRoadPosition;
		CurRunRoadPosition = MainRoadBeside(side);
		EndFly(side, true);
	}

	#endregion

	#region Items

	/// <summary>
	/// Every item the runner touches is taken: pickups are collected, obstacles hit (ObstacleBase).
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (GameData.Instance.IsDead || !col.CompareTag("Item"))
		{
			return;
		}
		col.GetComponent<ItemBase>().GetItem();
	}

	void UpdateTimers(float deltaTime)
	{
		if (rollLeft > 0)
		{
			rollLeft -= deltaTime;
			if (rollLeft <= 0) EndRoll();
		}
		if (magnetLeft > 0)
		{
			magnetLeft -= deltaTime;
			AbsorbItems();
			if (magnetLeft <= 0) StopMagnetCheck();
		}
		if (fullPowerLeft > 0)
		{
			fullPowerLeft -= deltaTime;
			if (fullPowerLeft <= 0) StopFullPower();
		}
		if (invincibleLeft > 0)
		{
			invincibleLeft -= deltaTime;
			if (invincibleLeft <= 0) StopInvincible();
		}
		if (speedUpLeft > 0)
		{
			speedUpLeft -= deltaTime;
			if (speedUpLeft <= 0) StopSpeedUp();
		}
		if (skillLeft > 0)
		{
			skillLeft -= deltaTime;
			if (skillLeft <= 0) StopSkillRun();
		}
	}

	public void StartMagnetCheck(float time)
	{
		magnetLeft = time;
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.Magnet);
		PlayerUI.Instance.MagnetTimeProgress.StartCountDown(time);
	}

	public void StopMagnetCheck()
	{
		magnetLeft = 0;
		playerParticleManager.StopPlayerParticle(PlayerParticleType.Magnet);
		PlayerUI.Instance.MagnetTimeProgress.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pulls in the pickups from just behind the runner to MagnetDistance ahead, across all lanes.
	/// </summary>
	void AbsorbItems()
	{
		foreach (PropsBase item in FindObjectsOfType<PropsBase>())
		{
			if (item.isUseAbsorbing || !item.CompareTag("Item"))
			{
				continue;
			}
			Vector3 offset = item.transform.position - transform.position;
			if (offset.z > -1f && offset.z < MagnetDistance && Mathf.Abs(offset.x) < MagnetDistance / 2f)
			{
				item.UseAbsorbAnim(transform);
			}
		}
	}

	/// <summary>
	/// Power does not drain while full power lasts (GameData).
	/// </summary>
	public void StartFullPower(float time)
	{
		fullPowerLeft = time;
		GameData.Instance.isFullPower = true;
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.FullPower);
		PlayerUI.Instance.FullPowerTimeProgress.StartCountDown(time);
	}

	public void StopFullPower()
	{
		fullPowerLeft = 0;
		GameData.Instance.isFullPower = false;
		playerParticleManager.StopPlayerParticle(PlayerParticleType.FullPower);
		PlayerUI.Instance.FullPowerTimeProgress.gameObject.SetActive(false);
	}

	public void StartInvincible(float time)
	{
		invincibleLeft = time;
		GameData.Instance.isInvincible = true;
		invincibleCheck.SetActive(true);
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.Invincible);
	}

	void StopInvincible()
	{
		invincibleLeft = 0;
		GameData.Instance.isInvincible = speedUpLeft > 0;
		invincibleCheck.SetActive(GameData.Instance.isInvincible);
		playerParticleManager.StopPlayerParticle(PlayerParticleType.Invincible);
	}

	/// <summary>
	/// Runs addSpeed faster than the base speed for time seconds, breaking through obstacles. It
	/// ends any running invincibility.
	/// </summary>
	public void StartSpeedUp(float time, float addSpeed)
	{
		GameData gameData = GameData.Instance;
		if (invincibleLeft > 0)
		{
			StopInvincible();
		}
		speedUpLeft = time;
		gameData.runSpeed = gameData.origRunSpeed + addSpeed;
		gameData.isInvincible = true;
		invincibleCheck.SetActive(true);
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.SpeedUp);
		animatorController.SpeedUp();
	}

	void StopSpeedUp()
	{
		GameData gameData = GameData.Instance;
		speedUpLeft = 0;
		gameData.runSpeed = gameData.origRunSpeed;
		gameData.isInvincible = invincibleLeft > 0;
		invincibleCheck.SetActive(gameData.isInvincible);
		playerParticleManager.StopPlayerParticle(PlayerParticleType.SpeedUp);
		animatorController.ResumeRun();
	}

	/// <summary>
	/// Coin doubling lasts the rest of the run; each use adds one to the multiple.
	/// </summary>
	public void StartMultipleCoin()
	{
		GameData.Instance.CoinMultiple += 1;
	}

	/// <summary>
	/// Uses one owned shield. The next hit breaks it instead of costing power.
	/// </summary>
	public void ShowProtectShield()
	{
		GameData.Instance.isProtectShield = true;
		PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.ProtectShield, 1);
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.ProtectShield);
	}

	/// <summary>
	/// The shield breaks on a hit; another owned shield goes up at once.
	/// </summary>
	public void ProtectShieldCollisionEffect()
	{
		GameData.Instance.isProtectShield = false;
		playerParticleManager.StopPlayerParticle(PlayerParticleType.ProtectShield);
		PlayerUI.Instance.ProtectShieldParticle.gameObject.SetActive(true);
		PlayerUI.Instance.ProtectShieldParticle.Play();
		if (PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0)
		{
			ShowProtectShield();
		}
	}

	/// <summary>
	/// Obstacles in the next `distance` ahead are hidden as they are touched, for RemoveObstacleTime.
	/// </summary>
	void RemoveObstacle(float distance)
	{
		isReduceHideItem = true;
		removeObstacleLeft = RemoveObstacleTime;
		reduceHideItem.transform.localPosition = new Vector3(0, 0, distance / 2f);
		reduceHideItem.transform.localScale = new Vector3(1, 1, distance);
		reduceHideItem.SetActive(true);
	}

	/// <summary>
	/// After a hit the runner breaks through what is just ahead. A death's dead skill is not cut
	/// short by it.
	/// </summary>
	public void StartRemoveObstacle()
	{
		if (GameData.Instance.IsDead)
		{
			return;
		}
		RemoveObstacle(RemoveObstacleDistance);
	}

	/// <summary>
	/// On death the road ahead is cleared for `distance`, so a reborn runner starts safe.
	/// </summary>
	public void StartPlayerDeadSkill(float distance)
	{
		RemoveObstacle(distance);
	}

	/// <summary>
	/// The character's own skill, by kind: coins (XuZhiYi), magnet run (ZhangXiaoJiao), invincible
	/// run (LanFei), clearing ahead (AiMa), full-power run (XiaoBai), a dash at top speed over its
	/// distance (DuoDuo), score (DuXiaoLa).
	/// </summary>
	public void StartPlayerSkill(int modelId)
	{
		GameData gameData = GameData.Instance;
		switch (IDTool.GetModleKind(modelId))
		{
		case 1:
			playerParticleManager.ShowPlayerParticle(PlayerParticleType.XuZhiYiSkill);
			gameData.CollectCoin += GameData.XuZhiYiCount * gameData.CoinMultiple;
			break;
		case 2:
			StartSkillRun(GameData.ZhangXiaoJiaoTime, PlayerParticleType.ZhangXiaoJiaoSkill);
			StartMagnetCheck(GameData.ZhangXiaoJiaoTime);
			break;
		case 3:
			StartSkillRun(GameData.LanFeiTime, PlayerParticleType.LanFeiSkill);
			StartInvincible(GameData.LanFeiTime);
			break;
		case 4:
			playerParticleManager.ShowPlayerParticle(PlayerParticleType.AiMaSkill);
			RemoveObstacle(GameData.AiMaDistance);
			break;
		case 5:
			StartSkillRun(GameData.XiaoBaiTime, PlayerParticleType.XiaoBaiSkill);
			StartFullPower(GameData.XiaoBaiTime);
			break;
		case 6:
			playerParticleManager.ShowPlayerParticle(PlayerParticleType.DuoDuoSkill);
			StartSpeedUp(GameData.DuoDuoDistance / gameData.maxRunSpeed, gameData.maxRunSpeed - gameData.origRunSpeed);
			break;
		case 7:
			playerParticleManager.ShowPlayerParticle(PlayerParticleType.DuXiaoLaSkill);
			gameData.ScoreCount += GameData.DuXiaoLaCount;
			break;
		}
	}

	void StartSkillRun(float time, PlayerParticleType particleType)
	{
		if (skillLeft > 0)
		{
			StopSkillRun();
		}
		skillLeft = time;
		skillParticle = particleType;
		GameData.Instance.isSkillRun = true;
		playerParticleManager.ShowPlayerParticle(particleType);
		animatorController.ShowSkill();
		animatorController.SkillRun();
	}

	void StopSkillRun()
	{
		skillLeft = 0;
		GameData.Instance.isSkillRun = false;
		playerParticleManager.StopPlayerParticle(skillParticle);
		animatorController.HideSkill();
		animatorController.ResumeRun();
	}

	#endregion

	#region Particles

	public void PlayGetNewPropParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.GetProp);
	}

	public void PlayGetBottleParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.GetBottle);
	}

	public void PlayGetScoreParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.GetScore);
	}

	public void PlayGetPhysicalPowerParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.PhysicalPower);
	}

	public void PlayXieTuiParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.XieTui);
	}

	public void PlayXunYunParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.XunYun);
	}

	public void PlayJLKJParticle()
	{
		playerParticleManager.ShowPlayerParticle(PlayerParticleType.JLKJParticle);
	}

	#endregion

	#region Dead and reborn

	/// <summary>
	/// Death by a hit (GameData.ReducePlayerPower).
	/// </summary>
	public void NormalDead()
	{
		Dead();
		animatorController.NormalDead();
	}

	/// <summary>
	/// Death by tiredness (GameData.ReducePlayerPowerPerSecond).
	/// </summary>
	public void TireDead()
	{
		Dead();
		animatorController.TireDead();
	}

	/// <summary>
	/// Ends every timed effect and sets GameData dead, which brings up the reborn or relay box.
	/// </summary>
	void Dead()
	{
		GameData gameData = GameData.Instance;
		if (rollLeft > 0) EndRoll();
		if (magnetLeft > 0) StopMagnetCheck();
		if (fullPowerLeft > 0) StopFullPower();
		if (invincibleLeft > 0) StopInvincible();
		if (speedUpLeft > 0) StopSpeedUp();
		if (skillLeft > 0) StopSkillRun();
		isTouchDown = false;
		gameData.CurPlayerState = PlayerState.Null;
		gameData.IsDead = true;
	}

	/// <summary>
	/// Called by GameData.Reborn once the run data is restored: the runner gets up on a main lane
	/// where it fell and runs on.
	/// </summary>
	public void Reborn()
	{
		GameData gameData = GameData.Instance;
		if (IsSideRoad(CurRunRoadPosition))
		{
			playerParticleManager.StopPlayerParticle(PlayerParticleType.Fly);
			CurRunRoadPosition = MainRoadBeside(CurRunRoadPosition);
		}
		transform.position = new Vector3(RoadConst.GetCenterX(CurRunRoadPosition, RoadMainType), gameData.CurRoadHeight, transform.position.z);
		verticalSpeed = 0;
		isGrounded = true;
		isWinShown = false;
		touchInput = true;

		gameData.CurPlayerFlyState = PlayerFlyState.Null;
		gameData.CurPlayerActionState = PlayerActionState.None;
		gameData.CurPlayerState = PlayerState.Running;
		gameData.isStartRun = true;

		animatorController.NormalRun();
		animatorController.ResumeRun();
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;

		if (gameData.isProtectShield)
		{
			playerParticleManager.ShowPlayerParticle(PlayerParticleType.ProtectShield);
		}
		else if (PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0)
		{
			ShowProtectShield();
		}
	}

	/// <summary>
	/// The character that takes over in a relay: base level of a random other kind than the
	/// selected one, chosen once per run.
	/// </summary>
	public int GetRoleModelId()
	{
		if (roleModelId == 0)
		{
			int kind = IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel());
			int relayKind = kind;
			while (relayKind == kind)
			{
				relayKind = Random.Range(1, 8);
			}
			roleModelId = relayKind * 100 + 1;
		}
		return roleModelId;
	}

	/// <summary>
	/// The relay character runs on from where the player fell.
	/// </summary>
	public void StartRoleRelay()
	{
		GameData.Instance.isRoleRelay = true;
		ChangeModel(GetRoleModelId());
	}

	/// <summary>
	/// A paid reborn during a relay brings the player's own character back.
	/// </summary>
	public void CancelRoleRelay()
	{
		GameData.Instance.isRoleRelay = false;
		ChangeModel(PlayerData.Instance.GetSelectedModel());
	}

	/// <summary>
	/// The HUD's icons and power limit follow the new model before the run goes on.
	/// </summary>
	void ChangeModel(int modelId)
	{
		SetModel(modelId);
		PlayerInfo.Instance.InitData(modelId);
		PlayerUI.Instance.InitData(modelId);
		if (MissionState.Instance != null)
		{
			MissionState.Instance.InitData(modelId);
		}
		GameData.Instance.Reborn();
	}

	public void ResumeRun()
	{
		animatorController.ResumeRun();
	}

	/// <summary>
	/// Puts the model of modelId from the ModelPool under the player. GameData's power limit
	/// follows the model.
	/// </summary>
	void SetModel(int modelId)
	{
		SpawnPool pool = PoolManager.Pools["ModelPool"];
		if (modelTran != null)
		{
			animatorController.CancelInvoke("LittleAction");
			pool.Despawn(modelTran);
		}
		modelTran = pool.Spawn(ModelData.Instance.GetPrefabName(modelId));
		modelTran.parent = transform;
		modelTran.localPosition = Vector3.zero;
		modelTran.localRotation = Quaternion.identity;
		modelTran.localScale = Vector3.one;
		modelTran.gameObject.SetActive(true);

		animatorController = modelTran.GetComponent<AnimatorManager>();
		animatorController.playerController = this;
		animatorController.Init(true);
		if (GameData.Instance.isStartRun)
		{
			animatorController.RandomShowLittleAction();
		}
		GameData.Instance.InitData(modelId);
	}

	#endregion
}
