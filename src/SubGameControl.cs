/*
 * Drives one shooting round for the air rifle, air pistol, shotgun and bonus styles, as a
 * singleton that a PlayMaker state machine calls step by step. The Init methods build the
 * third-person and first-person characters and the targets, and store them in the shared game
 * data. The per-shot methods then aim, fire, score and show results, all reading and writing that
 * shared data. GameFire gets its score from CheckHitTarget, which raycasts differently for each
 * style. The machine's active state also decides whether the pause popup may open.
 */
using UnityEngine;
using System;




public class SubGameControl : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so any other script calling in before this object wakes will find it null.
	/// </summary>
	public static SubGameControl Instance;

	public PlayMakerFSM fsm;

	void Awake () {
		
		Instance = this;
	}

	/// <summary>
	/// Hands control back to the state machine through the BG_LOADED event.
	/// </summary>
	public void BGTrackLoaded() {
		fsm.SendEvent("BG_LOADED");

	}

	/// <summary>
	/// The body runs only when pauseStatus is false, meaning the app is resuming, and only while
	/// time is not frozen (timeScale above 0).
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		// App을 벗어날때
		if (pauseStatus == false && Time.timeScale > 0f) {

			// A vs match that is not random battle cannot be paused, so it shows a dialogue
			// instead. Choosing button 1 sends EXIT_GAME to GameControl's state machine, not to
			// this one.
			if (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame && !DataClass.Instance.gameData.isRandomBattleMode) {
				var dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
				dlg.Init(string.Empty, null, Localization.Get("noConnect"), Localization.Get("ok"), null, (num)=> {
					if(num == 1) {
						GameControl.Instance.fsm.SendEvent("EXIT_GAME");
					}
				});
			} else {
				// Once the game has ended, resuming opens nothing.
				if (DataClass.Instance.isGameEnd) return;

				PopInGamePause();
			}
		}
	}

	/// <summary>
	/// With toggle false the popup is always started, even if it is already showing. With toggle
	/// true, a visible popup is closed instead.
	/// </summary>
	public void PopInGamePause(bool toggle = false) {
		string state = fsm.ActiveStateName;



		// Result screens, including any state whose name contains finalResult, never get the pause
		// popup.
		if(state == "win" || state == "lose" || state == "qualifyResult" || state == "vsResult" || state.IndexOf("finalResult")>=0 || state == "bonusResult") return;

		GameObject pauseObj = GameObjectProvider.Instance.GetObject("gamePause");
		if(pauseObj != null) {
			if(pauseObj.activeSelf && toggle != false) {
				GameObjectProvider.Instance.QuitObject(pauseObj);
			} else {
				GameObjectProvider.Instance.StartupObject(pauseObj);
			}
		}
	}

	/// <summary>
	/// Order matters here: the character objects and outfits must be stored before SetCharMode and
	/// the Animation methods use them. The game starts in third-person view (mode 0).
	/// </summary>
	void GameInit() {
		GameData gameData = DataClass.Instance.gameData;
		GameObject charObj = AppData.Instance.GetCharObj(gameData.selectedGameMode);
		GameObject char1stObj = AppData.Instance.GetChar1stObj(gameData.selectedGameMode);
		gameData.currentCharObj = FieldSpec.Instance.charPoint.FillObject(charObj).gameObject;
		gameData.current1stCharObj = FieldSpec.Instance.chat1stPoint.FillObject(char1stObj).gameObject;

		
		gameData.currentCharOutfit = gameData.currentCharObj.GetComponent<CharOutfit>();
		gameData.currentChat1stOutfit = gameData.current1stCharObj.GetComponent<CharOutfit>();

		SetCharMode(0);

		// Only runs when a launcher is present in the scene.
		if (TargetLauncherControl.Instance != null) {
			TargetLauncherControl.Instance.InitTarget();
		}
	}

	public void GameInitAirgun() {
		GameInit();
		GameData gameData = DataClass.Instance.gameData;
		AppData appData = AppData.Instance;
		// 과녁 프리팹 인스턴싱
		gameData.currentTargetObj[0] = FieldSpec.Instance.targetPoint.FillObject(appData.targetAirgun, false).gameObject;
		// Slot 1 holds the first TargetScore found under the target, and slot 0 holds the target
		// root.
		gameData.currentTargetObj[1] = gameData.currentTargetObj[0].GetComponentsInChildren<TargetScore>()[0].gameObject;
	}

	public void GameClayFire(int count) {
		TargetLauncherControl.Instance.StartFire(count);
	}

	public void GameInitShotgun() {
		GameInit();
	}

	public void GameInitAirpistol() {
		GameInit();
		GameData gameData = DataClass.Instance.gameData;
		AppData appData = AppData.Instance;

		// Clearing zoomCam means CamZoomIn and CamZoomOut cannot be used in this mode.
		gameData.zoomCam = null;
		// 과녁 프리팹 인스턴싱
		gameData.currentTargetObj[0] = FieldSpec.Instance.targetPoint.FillObject(appData.targetAirgun, false).gameObject;
		gameData.currentTargetObj[1] = gameData.currentTargetObj[0].GetComponentsInChildren<TargetScore>()[0].gameObject;
	}

	public void GameInitBonus() {
		GameInit();
	}

	#region GAME Result Field
	public void QualifyStart() {
		// Every Start method here does the same three things: camera -1, first-person view, and
		// isGameEnd cleared. Clearing the flag lets OnApplicationPause open the pause popup again.
		FieldSpec.Instance.ActiveFieldCam(-1);
		// 캐릭터 모드 1스트 보기
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void BonusStart() {
		FieldSpec.Instance.ActiveFieldCam(-1);
		// 캐릭터 모드 1스트 보기
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void FinalStart() {
		FieldSpec.Instance.ActiveFieldCam(-1);
		// 캐릭터 모드 1스트 보기
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void VSStart() {
		FieldSpec.Instance.ActiveFieldCam(-1);
		// 캐릭터 모드 1스트 보기
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	#endregion

	public void GameStart() {
	}

	// 건 사격 준비
	public void GameShotInfo() {
		// Resets the aim, switches to first person and blends to idle over 0.5 seconds.
		GunControl.Instance.InitAim();
		FieldSpec.Instance.ActiveFieldCam(-1);

		// 캐릭터 모드 1스트 보기
		SetCharMode(1);
		AnimationChar1st("idle", 0.5f);

		if (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame) {
			// A rival simulation starts only against a bot or in random battle. Air rifle and air
			// pistol share the airgun simulation.
			if(DataClass.Instance.gameData.vsPlayerData.isBot || DataClass.Instance.gameData.isRandomBattleMode) {
				switch(DataClass.Instance.gameData.selectedGameMode) {
				case DCGameMode.AirGun:
				case DCGameMode.AirPistol:
					GameObjectProvider.Instance.StartupObject("simulation-airgunRivalVS");
					break;
				case DCGameMode.ShotGun:
					GameObjectProvider.Instance.StartupObject("simulation-shotgunRivalVS");
					break;
				}
			}
		}

	}

	public void CamZoomIn() {
		DataClass.Instance.gameData.zoomCam.ZoomIn();
	}

	public void CamZoomOut() {
		DataClass.Instance.gameData.zoomCam.ZoomOut();
	}

	public void BonusTargetStart() {
		TargetBonusClusterControl.Instance.TargetStart();
	}

	public void BonusTargetEnd() {
		TargetBonusClusterControl.Instance.TargetStop();
	}

	// 에임다운
	public void GameAim() {
		DataClass.Instance.gameData.gamePlayIsConfirmed = true;
		// Moves to Play on the first aim and leaves it there afterwards.
		if(DataClass.Instance.gameData.gameState != GameData.GameState.Play) DataClass.Instance.gameData.gameState = GameData.GameState.Play;
		AnimationChar1st("aim", 0f);
	}

	public void GameResetGun() {
		GunControl.Instance.ResetGun();
	}

	public void GameBonusAim() {
		DataClass.Instance.gameData.gamePlayIsConfirmed = true;
		if(DataClass.Instance.gameData.gameState != GameData.GameState.Play) DataClass.Instance.gameData.gameState = GameData.GameState.Play;
		AnimationChar1st("aim-2", 0f);
	}

	// 건 발사
	public void GameFire() {
		// The score is worked out and recorded before the animation and event. Against a human
		// opponent it is also sent through UpdateBattleScore.
		float score = CheckHitTarget();
		
		DataClass.Instance.gameData.SetPlayerScore(score);

		if (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame && !DataClass.Instance.gameData.vsPlayerData.isBot) {
			FirebaseDBManager.Instance.UpdateBattleScore(score);
		}

		switch (GunControl.Instance.gameStyle) {
		case DCGameStyle.Bonus:
			// 캐릭터
			AnimationChar1st("shot-2", 0f);
			Instance.fsm.SendEvent("FIRE");
			break;
		case DCGameStyle.AirGun:
			// 캐릭터
			AnimationChar1st("shot", 0f);
			// Turning the effect off and then on restarts it, even when it is still showing from
			// an earlier shot.
			if (score >= DCConst.airRiflePerfectShot) {
				var obj=GameObjectProvider.Instance.GetObject("perfectShot");
				if(obj!=null) {
					obj.SetActive(false);
					obj.SetActive(true);
				}
			}
			Instance.fsm.SendEvent("FIRE");
			break;
		case DCGameStyle.ShotGun:
			// 캐릭터
			AnimationChar1st("shot", 0f);
			// CheckHitTarget gives 2 only for a direct raycast hit on a clay. A cone hit gives 1,
			// so it counts as a hit but not a perfect shot.
			if (score >= 2f) {
				var obj=GameObjectProvider.Instance.GetObject("perfectShot");
				if(obj!=null) {
					obj.SetActive(false);
					obj.SetActive(true);
				}
			}
			// A shotgun shot with score 0 adds one to noHitCount.
			if (score == 0f) {
				DataClass.Instance.gameData.noHitCount++;
			}
			Instance.fsm.SendEvent("FIRE");
			break;
		case DCGameStyle.AirPistol:
			// 캐릭터
			AnimationChar1st("shot", 0f);
			if (score >= 10.5f) {
				var obj=GameObjectProvider.Instance.GetObject("perfectShot");
				if(obj!=null) {
					obj.SetActive(false);
					obj.SetActive(true);
				}
			}
			Instance.fsm.SendEvent("FIRE");
			break;
		}
	}

	// 타켓 점수
	private float CheckHitTarget() {
		// If mainCam is missing the score is 0 for every style, even the air rifle, which aims
		// with scopeCam.
		if (DataClass.Instance.gameData.mainCam == null) return 0f;
		
		RaycastHit hit;
		switch (GunControl.Instance.gameStyle) {
		case DCGameStyle.AirGun: {
				Transform tf = DataClass.Instance.gameData.scopeCam.transform;
				// The air rifle casts straight along the scope camera's forward direction for at
				// most 50 units. The struck TargetScore then scores the exact hit point.
				if (Physics.Raycast(tf.position, tf.forward, out hit, 50f)) {
					// 타켓일 경우
					if (hit.collider.tag.Equals("target")) {
						return hit.collider.GetComponent<TargetScore>().GetScore(hit.point);
					}
				}
				break;
			}
		case DCGameStyle.AirPistol: {
				Vector3 aimPoint = DataClass.Instance.gameData.currentAimpoint1.position;
				Transform tf = DataClass.Instance.gameData.mainCam.transform;
				// The pistol, bonus and shotgun styles cast from the main camera toward the aim
				// point transform.
				if (Physics.Raycast(tf.position, aimPoint - tf.position, out hit, 50f)) {
					// 타켓일 경우
					if (hit.collider.tag.Equals("target")) {
						return hit.collider.GetComponent<TargetScore>().GetScore(hit.point);
					}
				}
				break;
			}
		case DCGameStyle.Bonus: {
				Vector3 aimPoint = DataClass.Instance.gameData.currentAimpoint1.position;
				Transform tf = DataClass.Instance.gameData.mainCam.transform;
				// Converts the aim point to coordinates measured from the canvas centre. For
				// example, viewport x 0.75 on a canvas 1000 wide gives 750 - 500 = 250.
				RectTransform canvas = GameObject.FindGameObjectWithTag("UICanvas").GetComponent<RectTransform>();
				
				Vector3 viewportPos = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(aimPoint);
				Vector2 canvasPos = new Vector2(viewportPos.x * canvas.sizeDelta.x - canvas.sizeDelta.x*0.5f,
					viewportPos.y * canvas.sizeDelta.y - canvas.sizeDelta.y*0.5f);
				

				// A hit message is spawned on every bonus shot, and Init later marks it as a hit
				// or a miss.
				GameObject obj=PrefabProvider.Instance.InstancePrefab("bonusHitMessage", null, "UIAnchor");

				if (Physics.Raycast(tf.position, aimPoint - tf.position, out hit, 50f)) {					
					// 타켓일 경우
					if (hit.collider.tag.Equals("target")) {
						obj.GetComponent<BonusHitMessageUI>().Init(true, canvasPos);
						hit.collider.GetComponent<TriggerLink>().TargetHit();
						return 1f;
					}

				}
				// 빗나감	
				obj.GetComponent<BonusHitMessageUI>().Init(false, canvasPos);
				// A miss only checks the hearts. GAMEOVER is sent once bonusGameHeart is 0 or
				// below.
				if (DataClass.Instance.gameData.bonusGameHeart <= 0) {
					Instance.fsm.SendEvent("GAMEOVER");
				}
				break;
			}
		case DCGameStyle.ShotGun: {
				Transform tf = DataClass.Instance.gameData.mainCam.transform;
				Vector3 aimPoint = DataClass.Instance.gameData.currentAimpoint1.position;
				if (Physics.Raycast(tf.position, aimPoint - tf.position, out hit, 50f)) {
					// 타켓일 경우
					if (hit.collider.tag.Equals("target")) {
						hit.collider.GetComponent<TriggerLink>().TargetHit();
						// A direct hit on a clay scores 2. Otherwise the cone test below can still
						// award 1.
						return 2f;
					}
				}

				int boostLevel = DataClass.Instance.gameData.GetBoostLevel("zoom");
				float boostLimit = 1f;
				if (boostLevel > 0) {
					BoostStatic boostStatic = BoostStatic.dict["zoom"];

					// Turns the zoom boost into a multiplier. For example, at level 2 with
					// boostValue[1] = 20, the multiplier is (100 + 20) * 0.01 = 1.2. Level 0 keeps
					// 1.
					boostLimit = (100 + boostStatic.boostValue[Mathf.Max(0, boostLevel-1)])*0.01f;
				}
				
				// Starts at 2 degrees and widens with the equipped barrelScale option. An option
				// of 0.5 gives 3 degrees, and the 1.2 boost makes that 3.6.
				float coneAngle = 2f + 2 * DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.barrelScale);
				coneAngle *= boostLimit;
				// Checks slots 0 and 1 in turn. The first target inside the cone is hit and scores
				// 1, so a single shot never hits both.
				for (int i = 0; i < 2; i++) {
					if (DataClass.Instance.gameData.currentTargetObj[i] != null) {
						float angle = Vector3.Angle(DataClass.Instance.gameData.currentAimpoint1.position - DataClass.Instance.gameData.mainCam.transform.position, 
							DataClass.Instance.gameData.currentTargetObj[i].transform.position - DataClass.Instance.gameData.mainCam.transform.position);
						if (angle < coneAngle) {
							DataClass.Instance.gameData.currentTargetObj[i].GetComponent<TargetClayMove>().HitTarget();
							return 1f;
						}
					}
				}
				break;								
			}
		}

		return 0f;
	}

	public void TargetAirSTART() {
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("START");
		// The scope timer starts or stops only when scopeTime is set.
		if(DataClass.Instance.gameData.scopeTime) DataClass.Instance.gameData.scopeTime.StartAim();
	}

	public void TargetAirSTOP() {
		if(DataClass.Instance.gameData.scopeTime) DataClass.Instance.gameData.scopeTime.StopAim();
	}

	public void TargetAirSHOT() {
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("SHOT");
		if(DataClass.Instance.gameData.scopeTime) DataClass.Instance.gameData.scopeTime.StopAim();
	}

	public void TargetAirNEXT() {
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("NEXT");
	}

	// 건 보너스게임 발사
	public void GameBonusFire() {
		// 캐릭터
		AnimationChar1st("shot-2", 0f);
	}


	// 결과 팝업
	void PointPop() {
		// For single games the popup depends on stage type. Type 0 shows the score cast to int,
		// which drops the fraction. Type 2 passes the float score with 150. Any other type shows
		// nothing.
		if(DataClass.Instance.gameData.gameType == GameData.GameType.singleGame) {
			switch (DataClass.Instance.gameData.selectedGameMode) {
			case DCGameMode.AirGun:
				if(DataClass.Instance.GetStageType() == 0) {
					PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init((int)DataClass.Instance.gameData.lastPlayerScore);
				} else if (DataClass.Instance.GetStageType() == 2){
					PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				}
				break;
			case DCGameMode.ShotGun:
				int pointer = 0;
				if(DataClass.Instance.GetStageType()==2 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame) {
					// Same pad-alternation formula as TargetLauncherControl.FireStep.
					pointer = ( DataClass.Instance.gameData.scoreboardList[0].shotCount / 2) % 2;
				} else {
					pointer = ( DataClass.Instance.gameData.currentShotCount/2 ) % 2;
				}
				if(DataClass.Instance.gameData.lastPlayerScore>0) {
					if(DataClass.Instance.GetStageType() == 0) {
						
					} else if (DataClass.Instance.GetStageType() == 2){
					
					}
				}
				break;
			case DCGameMode.AirPistol:
				if(DataClass.Instance.GetStageType() == 0) {
					PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init((int)DataClass.Instance.gameData.lastPlayerScore);
				} else if (DataClass.Instance.GetStageType() == 2){
					PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				}
				break;
			}
		} else {
			// VS 팝업
			switch (DataClass.Instance.gameData.selectedGameMode) {
			case DCGameMode.AirGun:
				// In vs games the air rifle and air pistol always use the float form with 150.
				PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				break;
			case DCGameMode.ShotGun:
				int pointer = 0;
				if(DataClass.Instance.GetStageType()==2 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame) {
					pointer = ( DataClass.Instance.gameData.scoreboardList[0].shotCount / 2) % 2;
				} else {
					pointer = ( DataClass.Instance.gameData.currentShotCount/2 ) % 2;
				}
				if(DataClass.Instance.gameData.lastPlayerScore>0) {
					
				}
				
				break;
			case DCGameMode.AirPistol:
				PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				break;
			}
		}
	}

	public void GameShotResult() {
		PointPop();
		// The state becomes Result only after the popup is shown. The shotgun variant below leaves
		// the state unchanged.
		DataClass.Instance.gameData.gameState = GameData.GameState.Result;
	}

	public void GameShotgunShotResult() {
		PointPop();
	}

	
	// 결과
	public void GameResult() {
	}
	
	// 다시 장전
	public void GameReload() {
		// Random.Range with ints excludes the upper bound, so this picks camera 2, 3 or 4.
		FieldSpec.Instance.ActiveFieldCam(UnityEngine.Random.Range(2, 5));
		// 캐릭터 모드 3인칭 보기
		SetCharMode(0);
		// 캐릭터
		AnimationChar("reload", 0f);
	}
	
	// 무기 내려놓기
	public void GameGunOff() {
		// 캐릭터
		AnimationChar1st("off", 0f);
	}

	// 무기 내려놓기 보너스
	public void GameBonusGunOff() {
		// 캐릭터
		AnimationChar1st("off-2", 0f);
	}

	// 승리
	public void GameWin() {
		// Win and lose share camera 1 and third-person view; they differ only in sound and
		// animation.
		FieldSpec.Instance.ActiveFieldCam(1);
		// 캐릭터 모드 3인칭 보기
		SetCharMode(0);
		DCUtility.SoundPopAtOrigin("win", false);
		
		// 캐릭터
		AnimationChar("win", 0f);
	}
	
	// 패배
	public void GameLose() {
		FieldSpec.Instance.ActiveFieldCam(1);
		// 캐릭터 모드 3인칭 보기
		SetCharMode(0);
		DCUtility.SoundPopAtOrigin("lose", false);
		
		// 캐릭터
		AnimationChar("lose", 0f);
	}

	
	public void ActiveFieldCam(int camNum) {
		FieldSpec.Instance.ActiveFieldCam(camNum);
	}
	
	// 캐릭터 모드 변경
	public void SetCharMode(int mode) {
		GameData gameData = DataClass.Instance.gameData;
		switch (mode) {
		case 0:
			gameData.currentCharObj.SetActive(true);
			gameData.current1stCharObj.SetActive(false);
			break;
		case 1:
			gameData.currentCharObj.SetActive(false);
			gameData.current1stCharObj.SetActive(true);
			break;
		default:
			gameData.currentCharObj.SetActive(false);
			gameData.current1stCharObj.SetActive(false);
			break;
		}
	}
	
	// 일반
	public void AnimationChar(string animName, float crossfade = 0f) {
		// A crossfade of exactly 0 restarts the state on layer 0 from time 0. Any other value
		// blends into it over that many seconds.
		if (crossfade == 0f) {
			DataClass.Instance.gameData.currentCharOutfit.anim.Play(animName, 0, 0);
		} else {
			DataClass.Instance.gameData.currentCharOutfit.anim.CrossFade(animName, crossfade);
		}
	}
	
	// 1인칭
	public void AnimationChar1st(string animName, float crossfade = 0f) {
		// Same rule as AnimationChar, applied to the first-person outfit.
		if (crossfade == 0f) {
			DataClass.Instance.gameData.currentChat1stOutfit.anim.Play(animName, 0, 0);
		} else {
			DataClass.Instance.gameData.currentChat1stOutfit.anim.CrossFade(animName, crossfade);
		}
	}
}
