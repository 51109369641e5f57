/*
 * Runs the role relay roulette. It lists the role kinds other than the selected one, flashes
 * through them, stops on the kind the player controller reports, and then starts the relay. Init
 * builds the id, icon-name and slot lists, which share indices. Show opens the dialog and starts
 * RandomRoleEffect, and that coroutine ends by hiding the box and calling StartRoleRelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleRelayBox : MonoBehaviour 
{

	[HideInInspector]
	public static RoleRelayBox Instance;

	public tk2dSprite RoleSprite;
	public Transform RoleContainer;

	private int modelId;
	private List<int> roleIdList;
	private List<string> roleNameList;
	private List<RoleItemData> roleDataList;

	public void Init()
	{
		Instance = this;

		modelId = PlayerData.Instance.GetSelectedModel();

		roleIdList = new List<int>();
		roleNameList = new List<string>();
		roleDataList = new List<RoleItemData>();

		// Expects exactly six children, RoleItem0 to RoleItem5, under RoleContainer.
		for(int i=0;i<6;i++)
		{
			RoleItemData roleItem = RoleContainer.FindChild("RoleItem" + i).GetComponent<RoleItemData>();
			roleItem.SetSelectSprite(false);
			roleDataList.Add(roleItem);
		}

		int kind = 1;
		int index = 0;
		// Kinds 1 to 7, minus the selected model's kind, fill the slots in order. Each id is the
		// kind times 100 plus 1, so kind 3 gives 301.
		while(kind <= 7)
		{
			if(kind != IDTool.GetModleKind(modelId))
			{
				int roleId = kind * 100 + 1;
				roleIdList.Add(roleId);
				string roleName = ModelData.Instance.GetPlayerIcon(roleId);
				roleNameList.Add(roleName);
				roleDataList[index].SetRoleSprite(roleName);
				index++;
			}

			kind++;
		}

		// The large sprite uses the icon name with _head removed and starts on the first slot.
		RoleSprite.SetSprite (roleNameList [0].Replace ("_head", string.Empty));
	}

	public void Show()
	{
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		
		BlackBGController.Instance.ShowBlackBG(GameDialogType.RoleRelayBox, 0f);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);

		GameBackClickManage.Instance.CurType = GameDialogType.RoleRelayBox;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;

		StartCoroutine ("RandomRoleEffect");
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		BlackBGController.Instance.HideBlackBG(GameDialogType.RoleRelayBox, 0f);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.UI);
		
		GameBackClickManage.Instance.CurType = GameDialogType.Game;
		GameBackClickManage.Instance.PreType = GameDialogType.GamePauseBox;
	}

	private void SetRoleData(int index)
	{
		for(int i=0; i<6; i++)
		{
			roleDataList[i].SetSelectSprite(false);
		}
		roleDataList[index].SetSelectSprite(true);
		RoleSprite.SetSprite (roleNameList [index].Replace ("_head", string.Empty));
	}

	private IEnumerator RandomRoleEffect()
	{
		// The fast spin makes two passes over the six slots, with waits growing from 0.01 to 0.34
		// seconds.
		for(int i=0; i<12; i++)
		{
			SetRoleData(i%6);
			yield return new WaitForSeconds(i*0.03f + 0.01f);
		}

		// The slow pass waits 0.37 to 0.52 seconds per slot and stops on the slot whose kind
		// matches the controller's model. If none matches, it ends on the last slot.
		int roleKind = IDTool.GetModleKind(PlayerController.Instance.GetRoleModelId());
		for(int i=0; i<6; i++)
		{
			SetRoleData(i);
			yield return new WaitForSeconds(i*0.03f + 0.37f);
			if(roleKind == IDTool.GetModleKind(roleIdList[i])) break;
		}

		// Holds the chosen slot for one second before the box hides and the relay starts.
		yield return new WaitForSeconds(1f);

		Hide();
		PlayerController.Instance.StartRoleRelay();
	}
}
