/*
 * Runs the swipe tutorial. Show displays an arrow, a looping hand animation and a hint for one
 * expected move, pauses GameData and switches to the guide event layer. Update polls mouse button
 * 0, and on release the swipe is classified from its start and end points. Only a swipe that
 * matches the shown move is forwarded to PlayerController; that step unpauses, hides the overlay
 * and turns input off again. When isFinishNewPlayerGuide is set, the forwarded move also ends the
 * tutorial one second later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class NewPlayerGuide : MonoBehaviour {

	public static NewPlayerGuide Instance;

	public GameObject GuideObj;

	public Transform arrow;
	public Transform hand;

	public EasyFontTextMesh LeftRightText;
	public EasyFontTextMesh UpDownText;

	//是否是新手引导进程
	[HideInInspector]
	public bool isFinishNewPlayerGuide = false;

	/// <summary>
	/// All three arrays share one index order (0 right, 1 roll, 2 jump, 3 left), and the four Show
	/// methods pick from them by that order.
	/// </summary>
	Vector3[] arrowRotate = new Vector3[]{new Vector3(0, 0, 180), new Vector3(0, 0, 90), new Vector3(0, 0, 270), new Vector3(0, 0, 0)};
	Vector3[] tipTextPos = new Vector3[] { new Vector3(-100, 60, 0), new Vector3(-60, 100, 0), new Vector3(-60, -100, 0), new Vector3(100, 60, 0) };
	string[] tipTextStr = new string[] { "向右滑动", "向下滑动", "向上滑动", "向左滑动" };

	GuideType guideType;

	/// <summary>
	/// Must run before any other code reads NewPlayerGuide.Instance.
	/// </summary>
	public void Init(){
		Instance = this;
	}

	public void Show(GuideType guideType){
		this.guideType = guideType;
		GuideObj.SetActive(true);
		switch(guideType){
		case GuideType.Left:
			ShowLeftAnimation();
			break;
		case GuideType.Right:
			ShowRightAnimation();
			break;
		case GuideType.Jump:
			ShowJumpAnimation();
			break;
		case GuideType.Roll:
			ShowRollAnimation();
			break;
		}

		//游戏暂停
		MonoSingletonBase<GameData>.Instance.IsPause = true;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.GuideLayer);
		// Arms KeyInput; it stays armed until a matching swipe is handled.
		activeInput = true;
	}

	void ShowLeftAnimation(){
		arrow.localRotation = Quaternion.Euler(arrowRotate[3]);
		hand.localPosition = new Vector3(110, -50, 0);
		// Each loop restarts from the start point every 0.8 s. The tween's target is hand, which
		// is how SetPlayerInput kills it.
		hand.DOLocalMove(new Vector3(-45, -50, 0), 0.8f).SetLoops(int.MaxValue).SetEase(Ease.Linear);

		LeftRightText.text = tipTextStr[3];
		LeftRightText.transform.localPosition = tipTextPos[3];

		LeftRightText.gameObject.SetActive(true);
		UpDownText.gameObject.SetActive(false);
	}

	void ShowRightAnimation(){
		arrow.localRotation = Quaternion.Euler(arrowRotate[0]);
		hand.localPosition = new Vector3(-45, -50, 0);
		hand.DOLocalMove(new Vector3(110, -50, 0), 0.8f).SetLoops(int.MaxValue).SetEase(Ease.Linear);

		LeftRightText.text = tipTextStr[0];
		LeftRightText.transform.localPosition = tipTextPos[0];

		LeftRightText.gameObject.SetActive(true);
		UpDownText.gameObject.SetActive(false);
	}

	void ShowRollAnimation(){
		arrow.localRotation = Quaternion.Euler(arrowRotate[1]);
		hand.localPosition = new Vector3(32, 50, 0);
		hand.DOLocalMove(new Vector3(32, -110, 0), 0.8f).SetLoops(int.MaxValue).SetEase(Ease.Linear);

		UpDownText.text = tipTextStr[1];
		UpDownText.transform.localPosition = tipTextPos[1];
		
		LeftRightText.gameObject.SetActive(false);
		UpDownText.gameObject.SetActive(true);
	}

	void ShowJumpAnimation(){
		arrow.localRotation = Quaternion.Euler(arrowRotate[2]);
		hand.localPosition = new Vector3(32, -110, 0);
		hand.DOLocalMove(new Vector3(32, 50, 0), 0.8f).SetLoops(int.MaxValue).SetEase(Ease.Linear);

		UpDownText.text = tipTextStr[2];
		UpDownText.transform.localPosition = tipTextPos[2];
		
		LeftRightText.gameObject.SetActive(false);
		UpDownText.gameObject.SetActive(true);
	}

	Vector3 downPos;
	Vector3 upPos;
	private void SlideOnDown(){
		downPos = Input.mousePosition;
	}

	private void SlideOnUp(){
		upPos = Input.mousePosition;
		float angle = PlayerController.GetAngle(downPos, upPos);
		
		// Left is the fallback. A movement within 10 px on both axes, or a vertical swipe whose
		// angle falls outside the ranges tested below, counts as a left swipe.
		GuideType slideType = GuideType.Left;
		// Horizontal moves over 10 px are tested first. An angle inside ±45 keeps the horizontal
		// direction, steeper angles pick Jump or Roll, and the sign mapping is flipped between
		// rightward and leftward swipes.
		if(upPos.x - downPos.x > 10){
			if(angle < 45 && angle > -45){
				slideType = GuideType.Right;
			} else if(angle >= 45){
				slideType = GuideType.Jump;
			} else if(angle <= -45){
				slideType = GuideType.Roll;
			}
		} else if (upPos.x - downPos.x < -10){
			if (angle < 45 && angle > -45) {
				slideType = GuideType.Left;
			} else if (angle >= 45) {
				slideType = GuideType.Roll;
			} else if (angle <= -45) {
				slideType = GuideType.Jump;
			}
		} else if(upPos.y - downPos.y > 10){
			if(upPos.x - downPos.x > 0){
				if(angle > 45 && angle <= 90){
					slideType = GuideType.Jump;
				} else if(angle <= 45 && angle >= -45) {
					slideType = GuideType.Right;
				}
			} else if(upPos.x - downPos.x < 0){
				if(angle < -45 && angle >= -89){
					slideType = GuideType.Jump;
				} else if(angle >= -45){
					slideType = GuideType.Left;
				}
			}
		} else if(upPos.y - downPos.y < -10){
			if(upPos.x - downPos.x > 0){
				if(angle > -89 && angle < -45) {
					slideType = GuideType.Roll;
				} else if(angle >= -45){
					slideType = GuideType.Right;
				}
			} else if(upPos.x - downPos.x < 0){
				if (angle > 45 && angle < 89) {
					slideType = GuideType.Roll;
				} else if (angle <= 45) {
					slideType = GuideType.Left;
				}
			}
		}
		
		// A wrong swipe does nothing, leaving the game paused and input armed for another try.
		if(slideType == guideType){
			switch(guideType){
			case GuideType.Left:
				SetPlayerInput(PlayerController.DirectionInput.Left);
				break;
			case GuideType.Right:
				SetPlayerInput(PlayerController.DirectionInput.Right);
				break;
			case GuideType.Jump:
				SetPlayerInput(PlayerController.DirectionInput.Up);
				break;
			case GuideType.Roll:
				SetPlayerInput(PlayerController.DirectionInput.Down);
				break;
			}
		}
	}

	IEnumerator HideNewPlayerGuide(){
		yield return new WaitForSeconds(1f);
		// Runs after the one-second wait: clears the new-player flag, then gives back the back
		// key, touch and the UI event layer.
		SingletonBase<PlayerData>.Instance.SetNewPlayerToFalse();
		PlayerController.Instance.newPlayerGuideCheck.SetActive(false);

		//恢复虚拟手柄和安卓手机Escape键盘
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		PlayerController.Instance.isCanTouch = true;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.UI);
	}

	bool activeInput;
	
	void KeyInput() {
		// The guide's full-screen button: a press and a release while a swipe is asked for.
		if (activeInput && Input.GetMouseButtonDown(0)) SlideOnDown();
		if (activeInput && Input.GetMouseButtonUp(0)) SlideOnUp();
	}
	
	void SetPlayerInput(PlayerController.DirectionInput userInput){
		// Undoes what Show set (the pause, the hand loop and the overlay) before the move is
		// passed on.
		MonoSingletonBase<GameData>.Instance.IsPause = false;
		DOTween.Kill(hand);
		GuideObj.SetActive(false);

		PlayerController.Instance.SetPlayerInput(userInput);
		
		//判断是不是新手引导中的奔跑事件
		if(isFinishNewPlayerGuide){
			StartCoroutine("HideNewPlayerGuide");
		}

		// Disarmed last, so later presses are ignored until the next Show.
		activeInput = false;
	}

	void Update () {
		KeyInput();
	}
}
