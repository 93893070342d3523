/*
 * Turns touch drags into aiming for four game styles: it rotates the first-person character for
 * AirGun and moves an on-screen crosshair for the others. TouchHandler's begin, move and end
 * events, subscribed in Start, set the shared drag state. StartTouch checks screen areas and the
 * SubGameControl FSM state, records the start point and raises AIMSTART. DragTouch records the
 * latest point. EndTouch fires, or sends RELOAD on a release within half a second. Update reads
 * this state every frame, and the area setters must run first because all bounds start at zero.
 */
using UnityEngine;

public class GunControl : MonoBehaviour
{
	public static GunControl Instance;

    /// <summary>
    /// Chooses the branch Update, StartTouch and EndTouch take; it is read but never assigned here.
    /// </summary>
    public DCGameStyle gameStyle;

    /// <summary>
    /// Crosshair found on the "Hairs" object in Start for ShotGun, Bonus and AirPistol; Update
    /// moves its anchor.
    /// </summary>
    TrackingAimPoint circleAimPoint;
    /// <summary>
    /// Helper transform at the character's position; ShotGun aiming turns it toward a target, and
    /// the character then lerps to its rotation.
    /// </summary>
    private Transform shotgunClone;

    /// <summary>
    /// gunFirstPos is where the current touch began and gunDragPos its latest point; gunSecondPos
    /// is the aim point kept from earlier, to which the scaled drag is added.
    /// </summary>
    Vector2 gunFirstPos, gunDragPos, gunSecondPos;
    public float shotgunSpeed;

    private Vector3 angularDir;
    private Vector3 angular;
    public float angularSpeed;

    /// <summary>
    /// limitArea[0] is the top-left and [1] the bottom-right corner a first touch must fall inside;
    /// allArea gives only a top ([0].y) and bottom ([1].y) limit for later touches.
    /// </summary>
    Vector2[] limitArea = new Vector2[2];
    Vector2[] allArea = new Vector2[2];

    /// <summary>
    /// Bounds the crosshair and the kept aim point are clamped to, using the same corner layout as
    /// limitArea.
    /// </summary>
    Vector2[] limitMoveArea = new Vector2[2];

    /// <summary>
    /// isMove is true from an accepted touch until its release; isReady lets Update ease the aim
    /// back to center while no touch is active.
    /// </summary>
    bool isMove;
    bool isReady;

    /// <summary>
    /// Seconds held since aiming started, reset only by some touch branches; it drives the
    /// breathing sway and the half-second reload check.
    /// </summary>
    float reloadTime;
    Vector2 gunBreath;
    Vector3 airBreath;
    float breathRank;

    float index1;
    float index2;
    Vector2 dragOffset;
    Vector2 aimTarget;

    void Awake()
    {
        Instance = this;
    }

    void Start ()
    {
		// Unity runs every Awake of scene objects before any Start, so TouchHandler.Instance is
		// already set here.
		TouchHandler.Instance.OnTouchBegin.OnAction += StartTouch;
        TouchHandler.Instance.OnTouchMove.OnAction += DragTouch;
        TouchHandler.Instance.OnTouchEnd.OnAction += EndTouch;

        airBreath = Vector3.zero;
        gunBreath = Vector2.zero;
        // Sway scale is 1 minus the equipped Stability option, so a stability of 0.3 leaves 70% of
        // the sway.
        breathRank = 1f - DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.Stability);

        if (gameStyle == DCGameStyle.ShotGun)
        {
            circleAimPoint = GameObjectProvider.Instance.GetObject("Hairs").GetComponent<TrackingAimPoint>();
            // Placed at the character so that a LookAt from it gives the direction the character
            // should face.
            shotgunClone = new GameObject("shotgunDummy").transform;
            shotgunClone.position = DataClass.Instance.gameData.current1stCharObj.transform.position;
        }
        else if (gameStyle == DCGameStyle.Bonus || gameStyle == DCGameStyle.AirPistol)
        {
            circleAimPoint = GameObjectProvider.Instance.GetObject("Hairs").GetComponent<TrackingAimPoint>();
        }
    }
	
	void Update ()
    {
		switch (gameStyle)
        {
            // AirGun uses rate control: the drag offset is added to angular every frame, so
            // holding a drag still keeps the gun turning.
            case DCGameStyle.AirGun:
                if (isMove)
                {
                    reloadTime += Time.deltaTime;
                    airBreath.x = 0.05f * Mathf.Cos(reloadTime);

                    // Vertical drag becomes pitch (x) and horizontal drag yaw (y); e.g. a +0.2
                    // drag in y with angularSpeed 10, sensitivity 1 and a 0.02 s frame gives an x
                    // step of -0.04.
                    angularDir = new Vector3(gunFirstPos.y - gunDragPos.y, gunDragPos.x - gunFirstPos.x, 0f) * angularSpeed * Time.deltaTime * SettingData.Instance.sensitive;
                    angular += angularDir;

                    // Clamps pitch to -1.6..8 and yaw to -0.5..0.5 so the total cannot drift past
                    // that range.
                    if (angular.x > 8f)
                    {
                        angular.x = 8f;
                    }
                    else if (angular.x < -1.6f)
                    {
                        angular.x = -1.6f;
                    }
                    if (angular.y > 0.5f)
                    {
                        angular.y = 0.5f;
                    }
                    else if (angular.y < -0.5f)
                    {
                        angular.y = -0.5f;
                    }

                    // Breath is added after the clamp, so a sway of up to 0.05 × breathRank on x
                    // can go slightly past the limits.
                    DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles = angular;
                    DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles += airBreath * breathRank;
                }
                else if (isReady)
                {
                    DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp(DataClass.Instance.gameData.current1stCharObj.transform.localRotation, Quaternion.identity, 10f * Time.deltaTime);
                }
                break;
            case DCGameStyle.ShotGun:
                if (isMove)
                {
                    reloadTime += Time.deltaTime;
                    // Vertical sway of amplitude 5 at three times the AirGun rate, scaled by
                    // breathRank when it is added below.
                    gunBreath = new Vector2(0, 5f * Mathf.Cos(3f * reloadTime));

                    // Target is the kept aim point plus the scaled drag; e.g. gunSecondPos (0,0),
                    // drag (20,10), speed 2 and sensitivity 1 give (40,20).
                    dragOffset = (gunDragPos - gunFirstPos) * shotgunSpeed * SettingData.Instance.sensitive;
                    aimTarget = gunSecondPos + dragOffset;

                    // 플레이어 조준기의 위치 lerping
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, aimTarget, 10f * Time.deltaTime);
                    circleAimPoint.anchor.anchoredPosition += gunBreath * breathRank;

                    // anchoredPosition is a property and cannot be passed by ref, so it is clamped
                    // in a local and written back.
                    Vector2 aim = circleAimPoint.anchor.anchoredPosition;
                    ChangePosition(ref aim);
                    circleAimPoint.anchor.anchoredPosition = aim;

                    GameObject targetObj = CurrentTargetObj();
                    if (targetObj != null)
                    {
                        // 타겟 조준 //
                        shotgunClone.LookAt(targetObj.transform);

                        // 촬영효과를 위해 저격총 y축 각도를 절반으로 줄임
                        shotgunClone.localEulerAngles = new Vector3(0, HalfAngle(shotgunClone.localEulerAngles.y), 0);

                        // camSpeed starts at 5 on some touches and falls toward 1, so the
                        // character turns fast at first and slower later.
                        DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp(DataClass.Instance.gameData.current1stCharObj.transform.localRotation, shotgunClone.localRotation, CamSpeed() * Time.deltaTime);
                    }
                }
                else if (isReady)
                {
                    // After release, the crosshair and the character both ease back to center at
                    // factor 10 × deltaTime.
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
                    DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp(DataClass.Instance.gameData.current1stCharObj.transform.localRotation, Quaternion.identity, 10f * Time.deltaTime);
                }
                break;
            case DCGameStyle.AirPistol:
                if (isMove)
                {
                    reloadTime += Time.deltaTime;
                    // Gentler sway than ShotGun, with amplitude 3 at twice the rate; AirPistol
                    // moves only the crosshair.
                    gunBreath = new Vector2(0, 3f * Mathf.Cos(2f * reloadTime));

                    dragOffset = (gunDragPos - gunFirstPos) * shotgunSpeed * SettingData.Instance.sensitive;
                    aimTarget = gunSecondPos + dragOffset;

                    // 조준경 위치 설정
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, aimTarget, 10f * Time.deltaTime);
                    circleAimPoint.anchor.anchoredPosition += gunBreath * breathRank;

                    Vector2 aim = circleAimPoint.anchor.anchoredPosition;
                    ChangePosition(ref aim);
                    circleAimPoint.anchor.anchoredPosition = aim;
                }
                else if (isReady)
                {
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
                }
                break;
            // Bonus has no sway and never advances reloadTime.
            case DCGameStyle.Bonus:
                if (isMove)
                {
                    dragOffset = (gunDragPos - gunFirstPos) * shotgunSpeed * SettingData.Instance.sensitive;
                    aimTarget = gunSecondPos + dragOffset;

                    // 조준경 위치 설정
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, aimTarget, 10f * Time.deltaTime);

                    Vector2 aim = circleAimPoint.anchor.anchoredPosition;
                    ChangePosition(ref aim);
                    circleAimPoint.anchor.anchoredPosition = aim;
                }
                else if (isReady)
                {
                    circleAimPoint.anchor.anchoredPosition = Vector2.Lerp(circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
                }
                break;
        }
    }

    /// <summary>
    /// Returns the first non-null of the two target slots, checking slot 0 first, or null if both
    /// are empty.
    /// </summary>
    GameObject CurrentTargetObj()
    {
        for (int i = 0; i < 2; i++)
        {
            if (DataClass.Instance.gameData.currentTargetObj[i] != null)
                return DataClass.Instance.gameData.currentTargetObj[i];
        }
        return null;
    }

    /// <summary>
    /// Wraps an angle above 180 into the negative range before halving, so 300 becomes -60 and then
    /// -30; without the wrap it would halve to 150 and face the other way.
    /// </summary>
    float HalfAngle(float angle)
    {
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }

        angle *= 0.5f;
        return angle;
    }

    float camSpeed;
    /// <summary>
    /// Lowers camSpeed by deltaTime per call while it is above 1, so from 5 it reaches about 1
    /// after four seconds of calls and then holds, possibly just under 1 by one frame.
    /// </summary>
    float CamSpeed()
    {
        if (camSpeed > 1f)
        {
            camSpeed -= Time.deltaTime;
        }
        return camSpeed;
    }

    public void SetLimitArea(Vector2[] pos)
    {
        limitArea[0] = pos[0];
        limitArea[1] = pos[1];
    }

    public void SetLimitAllArea(int id, Vector2 pos)
    {
        allArea[id] = pos;
    }

    public void SetlimitMoveArea(int id, Vector2 pos)
    {
        limitMoveArea[id] = pos;
    }

    /// <summary>
    /// Clears the drag and zeroes the character's rotation; the crosshair is reset only when the
    /// selected mode is ShotGun, and isReady is left as it was.
    /// </summary>
    public void InitAim()
    {
        isMove = false;
        DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles = Vector3.zero;

        if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun)
        {
            circleAimPoint.ResetPosition();
        }
    }

    public void ResetGun()
    {
        isMove = false;
        isReady = true;
    }

    /// <summary>
    /// Works in two passes: the first returns early if the touch falls outside the allowed area for
    /// the style and FSM state, and the second records the touch and starts aiming. Touches are
    /// ignored while the exit or boost menu is open.
    /// </summary>
    void StartTouch(Vector2 pos)
    {
        if (GameControl.Instance.exitMenuIsPop || GameControl.Instance.boostMenuIsPop)
            return;

        switch(gameStyle)
        {
            case DCGameStyle.Bonus:
            case DCGameStyle.AirPistol:
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim-ready"))
                {
                    // x must lie between the two corners and y between top and bottom; e.g. with
                    // corners (-1,1) and (1,-1), the touch (0.5,1.2) is rejected for its y.
                    if (pos.x > limitArea[1].x || pos.x < limitArea[0].x) return;
                    else if (pos.y > limitArea[0].y || pos.y < limitArea[1].y) return;
                }
                else if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
                {
                    // Here only the vertical band is checked, so a touch anywhere across the width
                    // is accepted.
                    if (pos.y > allArea[0].y || pos.y < allArea[1].y) return;
                }
                break;
            case DCGameStyle.AirGun:
                if (pos.x > limitArea[1].x || pos.x < limitArea[0].x) return;
                else if (pos.y > limitArea[0].y || pos.y < limitArea[1].y) return;
                break;
            case DCGameStyle.ShotGun:
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim-ready"))
                {
                    if (pos.x > limitArea[1].x || pos.x < limitArea[0].x) return;
                    else if (pos.y > limitArea[0].y || pos.y < limitArea[1].y) return;
                }
                else if (SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1") ||
                    SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2"))
                {
                    if (pos.y > allArea[0].y || pos.y < allArea[1].y) return;
                }
                break;
        }

        switch (gameStyle)
        {
            case DCGameStyle.Bonus:
            case DCGameStyle.AirPistol:
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim-ready"))
                {
                    // A touch in aim-ready resets the kept aim point, the sway timer and the
                    // camera speed, then tells the FSM that aiming has started.
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    gunSecondPos = Vector2.zero;
                    isMove = true;

                    angular = Vector3.zero;
                    isReady = false;

                    camSpeed = 5f;
                    reloadTime = 0f;

                    SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                }
                else if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
                {
                    // In aim, the kept aim point and reloadTime carry over, so a new drag
                    // continues from the last position.
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    isMove = true;

                    angular = Vector3.zero;
                    isReady = false;
                }
                break;
            case DCGameStyle.AirGun:
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim-ready"))
                {
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    gunSecondPos = Vector2.zero;
                    isMove = true;

                    // AirGun starts with a small random offset of up to 0.3 in pitch and ±0.15 in
                    // yaw.
                    angular = new Vector3(Random.Range(0f, 0.3f), Random.Range(-0.15f, 0.15f), 0f);
                    isReady = false;

                    camSpeed = 5f;
                    reloadTime = 0f;

                    SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                }
                break;
            case DCGameStyle.ShotGun:
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim-ready"))
                {
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    gunSecondPos = Vector2.zero;
                    isMove = true;

                    angular = Vector3.zero;
                    isReady = false;

                    camSpeed = 5f;
                    reloadTime = 0f;

                    SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                }
                else if (SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1"))
                {
                    // clayShooting1 resets the aim point and camera speed but leaves reloadTime
                    // running.
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    gunSecondPos = Vector2.zero;
                    isMove = true;
                    angular = Vector3.zero;

                    isReady = false;

                    camSpeed = 5f;
                }
                else if (SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2"))
                {
                    // clayShooting2 keeps the aim point, camera speed and reloadTime.
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    isMove = true;
                    angular = Vector3.zero;

                    isReady = false;
                }
                break;
        }
    }

    void DragTouch(Vector2 pos)
    {
        if (GameControl.Instance.exitMenuIsPop)
            return;

        if (isMove)
        {
            // Drag points are recorded only in these three states; in any other state the offset
            // keeps its last value.
            if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim") ||
                SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1") ||
                SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2"))
            {
                gunDragPos = pos;
            }
        }
    }

    void EndTouch(Vector2 pos)
    {
        if (GameControl.Instance.exitMenuIsPop)
            return;

        switch(gameStyle)
        {
            case DCGameStyle.Bonus:
                if (isMove && SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
                {
                    isMove = false;

                    // Bonus adds each release's offset to the kept point, so successive drags add
                    // up, and clamps the result before firing.
                    gunSecondPos += (gunDragPos - gunFirstPos) * shotgunSpeed * SettingData.Instance.sensitive;
                    ChangePosition(ref gunSecondPos);
                    SubGameControl.Instance.GameFire();
                }
                break;
            case DCGameStyle.AirGun:
                if (isMove && SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
                {
                    isMove = false;
                    isReady = true;

                    // A release within 0.5 s of the aim start counts as a reload gesture: the FSM
                    // gets RELOAD, the targets stop and the timer UI, if found, is flagged. Longer
                    // holds fire.
                    if (reloadTime < 0.5f)
                    {
                        SubGameControl.Instance.fsm.SendEvent("RELOAD");
                        SubGameControl.Instance.TargetAirSTOP();
                        GameObject timerobj = GameObjectProvider.Instance.GetObject("timeLimit");
                        if (timerobj)
                            timerobj.GetComponent<TimeLimitUI>().isReload = true;
                    }
                    else
                    {
                        SubGameControl.Instance.GameFire();
                    }
                }
                break;
            case DCGameStyle.ShotGun:
                if (isMove)
                {
                    if (SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1") ||
                        SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2"))
                    {
                        isMove = false;

                        if (reloadTime < 0.5f)
                        {
                            isReady = true;
                            TargetLauncherControl.Instance.StopFire();
                            SubGameControl.Instance.fsm.SendEvent("RELOAD");
                            GameObject timerobj = GameObjectProvider.Instance.GetObject("timeLimit");
                            if (timerobj)
                                timerobj.GetComponent<TimeLimitUI>().isReload = true;
                        }
                        else
                        {
                            // ShotGun replaces the kept point instead of adding to it, so the shot
                            // uses only this drag's scaled offset, clamped.
                            gunSecondPos = (gunDragPos - gunFirstPos) * shotgunSpeed * SettingData.Instance.sensitive;
                            ChangePosition(ref gunSecondPos);
                            SubGameControl.Instance.GameFire();
                        }
                    }
                }
                break;
            case DCGameStyle.AirPistol:
                if (isMove && SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
                {
                    isMove = false;
                    isReady = true;

                    if (reloadTime < 0.5f)
                    {
                        SubGameControl.Instance.fsm.SendEvent("RELOAD");
                        SubGameControl.Instance.TargetAirSTOP();
                        GameObject timerobj = GameObjectProvider.Instance.GetObject("timeLimit");
                        if (timerobj)
                            timerobj.GetComponent<TimeLimitUI>().isReload = true;
                    }
                    else
                    {
                        SubGameControl.Instance.GameFire();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Clamps pos into limitMoveArea, where [0] gives min x and max y and [1] gives max x and min
    /// y; e.g. bounds (-100,50) and (100,-50) turn (130,-70) into (100,-50).
    /// </summary>
    void ChangePosition(ref Vector2 pos)
    {
        if (pos.x < limitMoveArea[0].x)
        {
            pos.x = limitMoveArea[0].x;
        }
        else if (pos.x > limitMoveArea[1].x)
        {
            pos.x = limitMoveArea[1].x;
        }

        if (pos.y < limitMoveArea[1].y)
        {
            pos.y = limitMoveArea[1].y;
        }
        else if (pos.y > limitMoveArea[0].y)
        {
            pos.y = limitMoveArea[0].y;
        }
    }
}
