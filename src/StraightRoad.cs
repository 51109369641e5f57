/*
 * Builds the scenery for one straight road segment from pooled prefabs and returns it to the pools
 * on Reset. Init reads the item group data of this segment and of the following one. It takes a
 * running counter from CreateRoadManage to name the segment and decide whether an end barrier is
 * shown. It then starts a coroutine that spawns building, wall decoration and office environment
 * over successive frames. The building step fixes offsetBase, which the later two steps use as
 * their position, and places barrier, door and joint pieces at the segment end. Every spawned
 * object goes into one of four lists so Reset can despawn it.
 */
using System.Collections;
using UnityEngine;

public class StraightRoad : RoadBase
{
	private string buildingName;
	private string wallDecorateName;
	private string environmentName;
	private Transform buildingTran;
	private Transform wallDecorateTran;
	private Transform environmentTran;
	private SecondaryType secondaryType;
	private MainType mainType;
	private int itemGroupIdNext;
	private RoadType roadTypeNext;
	private MainType mainTypeNext;
	private SecondaryType secondaryTypeNext;
	private int vsnNext;
	/// <summary>
	/// Looked up on the first Init and kept for later calls.
	/// </summary>
	private PathologicalGames.SpawnPool sceneObjPool;
	private PathologicalGames.SpawnPool itemPool;
	private Transform item;
	private bool isOpen;
	/// <summary>
	/// Local position of the active building piece; wall decoration and environment are spawned
	/// here so they line up with a sideways-shifted building.
	/// </summary>
	private Vector3 offsetBase;
	/// <summary>
	/// True only for the segment built while CreateRoadManage.first was set; that segment's end
	/// pieces sit at z 0 instead of at RoadConst.RoadEachLength.
	/// </summary>
	private bool first;
	public int roadFlag;
	private bool isDangBanModZero;
	private bool showDangBan;
	private int dangBanMod = 2;
	private System.Collections.Generic.List<Transform> buildList = new System.Collections.Generic.List<Transform>();
	private System.Collections.Generic.List<Transform> wallDecorateList = new System.Collections.Generic.List<Transform>();
	private System.Collections.Generic.List<Transform> environmentList = new System.Collections.Generic.List<Transform>();
	private System.Collections.Generic.List<Transform> itemList = new System.Collections.Generic.List<Transform>();
	/// <summary>
	/// When isOpen, the next-segment fields copy this segment, so end pieces are chosen as if the
	/// road continued unchanged; vsnNext is refreshed only on the other path, and the DiFu check in
	/// SetDangBanEnd also requires !isOpen.
	/// </summary>
	public override void Init(RoadType roadType, int itemGroupId, RoadSection roadSection, int itemGroupIdNext, bool isOpen, int vsn)
	{
		hasEnter = false;
		hasLeave = false;
		this.roadSection = roadSection;
		this.isOpen = isOpen;
		sceneType = JudgeSceneType(roadType);
		this.vsn = vsn;
		this.itemGroupId = itemGroupId;
		this.roadType = roadType;
		mainType = ItemGroupData.Instance.GetMainType(itemGroupId);
		secondaryType = ItemGroupData.Instance.GetSecondaryType(itemGroupId);
		if (isOpen)
		{
			this.itemGroupIdNext = this.itemGroupId;
			roadTypeNext = this.roadType;
			mainTypeNext = mainType;
			secondaryTypeNext = secondaryType;
		}
		else
		{
			this.itemGroupIdNext = itemGroupIdNext;
			roadTypeNext = ItemGroupData.Instance.GetRoadType(itemGroupIdNext);
			mainTypeNext = ItemGroupData.Instance.GetMainType(itemGroupIdNext);
			secondaryTypeNext = ItemGroupData.Instance.GetSecondaryType(itemGroupIdNext);
			vsnNext = ItemGroupData.Instance.GetVsn(itemGroupIdNext);
		}
		if (sceneObjPool == null)
		{
			sceneObjPool = PathologicalGames.PoolManager.Pools["RoadPool"];
		}
		if (itemPool == null)
		{
			itemPool = PathologicalGames.PoolManager.Pools["ItemPool"];
		}
		buildList.Clear();
		wallDecorateList.Clear();
		environmentList.Clear();
		itemList.Clear();
		// Increment then read, so each segment gets the next counter value; SetDangBanReference
		// may set the manager's counter back to 0.
		MonoSingletonBase<CreateRoadManage>.Instance.roadFlag++;
		roadFlag = MonoSingletonBase<CreateRoadManage>.Instance.roadFlag;
		// Only the first segment after the manager's flag is set sees first as true; clearing it
		// here leaves every later segment false.
		first = MonoSingletonBase<CreateRoadManage>.Instance.first;
		if (MonoSingletonBase<CreateRoadManage>.Instance.first)
		{
			MonoSingletonBase<CreateRoadManage>.Instance.first = false;
		}
		// For example, itemGroupId 12 and roadFlag 4 give the name "12_4".
		base.transform.name = string.Concat(itemGroupId, "_", roadFlag);
		// Must run before CreateRandom, because the building, wall and environment choices all
		// read showDangBan and isDangBanModZero.
		SetDangBanReference();
		StartCoroutine(CreateRandom());
	}
	public override void Reset()
	{
		// Items are reset before despawning; every list is cleared so a later Init starts empty.
		for (int i = 0; i < itemList.Count; i++)
		{
			Transform itemTran = itemList[i];
			if (itemTran.GetComponent<ItemBase>() != null)
			{
				itemTran.GetComponent<ItemBase>().Reset();
			}
			itemPool.Despawn(itemTran);
		}
		itemList.Clear();
		for (int i = 0; i < environmentList.Count; i++)
		{
			sceneObjPool.Despawn(environmentList[i]);
		}
		environmentList.Clear();
		for (int i = 0; i < wallDecorateList.Count; i++)
		{
			sceneObjPool.Despawn(wallDecorateList[i]);
		}
		wallDecorateList.Clear();
		for (int i = 0; i < buildList.Count; i++)
		{
			sceneObjPool.Despawn(buildList[i]);
		}
		buildList.Clear();
		first = false;
		roadFlag = 0;
	}
	/// <summary>
	/// Each yield of 0 waits one frame, spreading the three spawns over frames; building goes first
	/// because it sets offsetBase for the other two.
	/// </summary>
	private IEnumerator CreateRandom()
	{
		CreateBuilding();
		yield return 0;
		CreateWallDecorate();
		yield return 0;
		CreateEnvironment();
		yield return 0;
	}

	private void CreateBuilding()
	{
		switch (roadType)
		{
		case RoadType.OfficeStraight:
			buildingName = GetOfficeStraightBuildingName();
			break;
		case RoadType.CorridorStraight:
			buildingName = GetCorridorStraightBuildingName();
			break;
		case RoadType.ElevatorStraight:
			buildingName = GetElevatorStraightBuildingName();
			break;
		}
		// Appending vsn makes the spawned prefab name depend on the segment's vsn, e.g.
		// "OfficeBuilding_1#2" for vsn 2.
		buildingName = buildingName + "#" + vsn;
		buildingTran = sceneObjPool.Spawn(buildingName, base.transform);
		buildingTran.localPosition = Vector3.zero;

		switch (sceneType)
		{
		case SceneType.Office:
			SetOfficeBuildings();
			break;
		case SceneType.Corridor:
			SetCorridorBuildings();
			break;
		case SceneType.Elevator:
			SetElevatorBuildings();
			break;
		}
		buildList.Add(buildingTran);
	}
	private void SetOfficeBuildings()
	{
		Transform building = buildingTran.FindChild("Building");
		// GetOffSet shifts the building sideways only for a Left or Right secondary type;
		// offsetBase is read back after that shift.
		building.localPosition = GetOffSet(secondaryType);
		SetDangBanEnd(building);
		Transform PingJieEnd = building.FindChild("PingJieEnd");
		SetPingJieEnd(PingJieEnd);
		offsetBase = building.localPosition;
	}
	private void SetCorridorBuildings()
	{
		// The number of '|'-separated parts in the SMainType string picks the building: 3 parts
		// show Building3 centred, 2 parts show Building2 half a main width to one side, 1 part
		// shows Building1 a full main width to one side or centred.
		string[] smtSplArr = ItemGroupData.Instance.GetSMainType(itemGroupId).Split('|');
		int count = smtSplArr.Length;
		Transform building1 = buildingTran.FindChild("Building1");
		Transform building2 = buildingTran.FindChild("Building2");
		Transform building3 = buildingTran.FindChild("Building3");
		Transform building = null;
		switch (count)
		{
		case 3:
			building1.gameObject.SetActive(false);
			building2.gameObject.SetActive(false);
			building3.gameObject.SetActive(true);
			building3.localPosition = Vector3.zero;
			building = building3;
			break;
		case 2:
			building1.gameObject.SetActive(false);
			building3.gameObject.SetActive(false);
			building2.gameObject.SetActive(true);
			// Building2 keeps its previous local position when mainType is neither LeftMiddle nor
			// RightMiddle.
			if (mainType == MainType.LeftMiddle)
			{
				building2.localPosition = new Vector3(-RoadConst.MainWidth / 2, 0, 0);
			}
			else if (mainType == MainType.RightMiddle)
			{
				building2.localPosition = new Vector3(RoadConst.MainWidth / 2, 0, 0);
			}
			building = building2;
			break;
		case 1:
			building2.gameObject.SetActive(false);
			building3.gameObject.SetActive(false);
			building1.gameObject.SetActive(true);
			if (mainType == MainType.Left)
			{
				building1.localPosition = new Vector3(-RoadConst.MainWidth, 0, 0);
			}
			else if (mainType == MainType.Middle)
			{
				building1.localPosition = Vector3.zero;
			}
			else if (mainType == MainType.Right)
			{
				building1.localPosition = new Vector3(RoadConst.MainWidth, 0, 0);
			}
			building = building1;
			break;
		}

		Transform PingJieEnd = building.FindChild("PingJieEnd");
		SetPingJieEnd(PingJieEnd);
		SetDangBanEnd(building);
		offsetBase = building.localPosition;
	}
	/// <summary>
	/// Elevator buildings are never shifted, so offsetBase is their own unshifted position.
	/// </summary>
	private void SetElevatorBuildings()
	{
		Transform building = buildingTran.FindChild("Building");
		SetDangBanEnd(building);
		offsetBase = building.localPosition;
	}
	private void SetDangBanEnd(Transform parent)
	{
		// End pieces are built only when a barrier is due (a level-up section, or an even counter
		// on an office road) or for the first segment.
		if (!showDangBan && !isDangBanModZero && !first)
		{
			return;
		}
		Transform item_leftright = null;
		System.Collections.Generic.List<Transform> item_middle_list = new System.Collections.Generic.List<Transform>();
		Transform item_middle = null;
		// The side barrier depends on this road type and, for office and corridor roads, on the
		// next road type; other combinations spawn nothing and SetItemParent skips the null.
		switch (roadType)
		{
		case RoadType.OfficeStraight:
		case RoadType.CorridorStraight:
			switch (roadTypeNext)
			{
			case RoadType.ElevatorStraight:
				item_leftright = itemPool.Spawn("DangBanToElevatorBig");
				break;
			case RoadType.OfficeStraight:
			case RoadType.CorridorStraight:
				item_leftright = itemPool.Spawn("DangBanToCorridorBig");
				break;
			}
			break;
		case RoadType.ElevatorStraight:
			item_leftright = itemPool.Spawn("DangBanElevatorBig");
			break;
		}
		SetItemParent(item_leftright, parent);
		if (item_leftright != null)
		{
			Materials.ChangeMaterial(item_leftright, vsn);
			// z is set after SetItemParent zeroed the local position, putting the barrier at the
			// segment start for the first segment and at its far end otherwise.
			item_leftright.localPosition = new Vector3(item_leftright.localPosition.x, item_leftright.localPosition.y, first ? 0 : RoadConst.RoadEachLength);
		}

		// Only office roads get the two close-off pieces, for any of the three straight next
		// types.
		switch (roadType)
		{
		case RoadType.OfficeStraight:
			switch (roadTypeNext)
			{
			case RoadType.OfficeStraight:
			case RoadType.CorridorStraight:
			case RoadType.ElevatorStraight:
				item_middle_list.Add(itemPool.Spawn("DangBanOfficeToCorridorClose"));
				item_middle_list.Add(itemPool.Spawn("DangBanOfficeToCorridorClose"));
				break;
			}
			break;
		}

		if (item_middle_list.Count > 0)
		{
			SetItemParent(item_middle_list[0], parent);
			SetItemParent(item_middle_list[1], parent);
			item_middle_list[0].localPosition = Vector3.zero;
			item_middle_list[1].localPosition = Vector3.zero;
			// With secondary type Right the second piece goes to x -7.53, with Left to +7.53, and
			// the first stays at 0. With None they sit at -7.53 and +7.53. With All both stay at
			// 0.
			float width = 7.53F;			
			switch (secondaryType)
			{
			case SecondaryType.Left:
			case SecondaryType.Right:
				item_middle_list[0].localPosition += Vector3.zero;
				if (secondaryType == SecondaryType.Right)
				{
					item_middle_list[1].localPosition = new Vector3(-width, item_middle_list[1].localPosition.y, item_middle_list[1].localPosition.z);
				}
				if (secondaryType == SecondaryType.Left)
				{
					item_middle_list[1].localPosition = new Vector3(width, item_middle_list[1].localPosition.y, item_middle_list[1].localPosition.z);
				}
				break;
			case SecondaryType.None:
				item_middle_list[0].localPosition = new Vector3(-width, item_middle_list[1].localPosition.y, item_middle_list[1].localPosition.z);
				item_middle_list[1].localPosition = new Vector3(width, item_middle_list[1].localPosition.y, item_middle_list[1].localPosition.z);
				break;
			}
			item_middle_list[0].localPosition = new Vector3(item_middle_list[0].localPosition.x, item_middle_list[0].localPosition.y, first ? 0 : RoadConst.RoadEachLength);
			item_middle_list[1].localPosition = new Vector3(item_middle_list[1].localPosition.x, item_middle_list[1].localPosition.y, first ? 0 : RoadConst.RoadEachLength);
			Materials.ChangeMaterial(item_middle_list[0], vsn);
			Materials.ChangeMaterial(item_middle_list[1], vsn);
		}

		// Part counts of the SMainType strings of this group and of the next group.
		int smcountc = ItemGroupData.Instance.GetSMainType(itemGroupId).Split('|').Length;
		int smcountn = ItemGroupData.Instance.GetSMainType(itemGroupIdNext).Split('|').Length;
		MainType thisMainType = mainType;
		int thisSmCount = smcountc;
		// At a level-up barrier the door follows whichever segment has fewer parts, with ties
		// going to the next one: 3 against 2 uses the next segment's 2 and its main type.
		// Otherwise the current segment's values are kept.
		if (showDangBan)
		{
			if (smcountc < smcountn)
			{
				thisMainType = mainType;
				thisSmCount = smcountc;
			}
			else
			{
				thisMainType = mainTypeNext;
				thisSmCount = smcountn;
			}
		}
		else if (isDangBanModZero)
		{
			thisMainType = mainType;
			thisSmCount = smcountc;
		}

		switch (roadType)
		{
		case RoadType.OfficeStraight:				
			// The part count becomes the prefab suffix, e.g. "DoorOfficeToCorridor2"; elevator
			// roads get no door.
			item_middle = itemPool.Spawn("DoorOfficeToCorridor" + thisSmCount);
			SetItemParent(item_middle, parent);
			break;
		case RoadType.CorridorStraight:
			item_middle = itemPool.Spawn("DoorCorridorToOffice" + thisSmCount);
			SetItemParent(item_middle, parent);
			break;
		}

		if (item_middle != null)
		{
			// x is set in world space from RoadConst so the door lines up with the lanes whatever
			// the building's sideways shift; the localPosition line after the switch changes only
			// z.
			switch (thisMainType)
			{
			case MainType.Left:
				item_middle.position = new Vector3(RoadConst.GetCenterX(RoadPosition.MainLeft, thisMainType), 0, 0);
				break;
			case MainType.LeftMiddle:
				item_middle.position = new Vector3(RoadConst.GetLeftBorderX(RoadPosition.MainMiddle, thisMainType), 0, 0);
				break;
			case MainType.All:
				item_middle.position = Vector3.zero;
				break;
			case MainType.Middle:
				item_middle.position = Vector3.zero;
				break;
			case MainType.RightMiddle:
				item_middle.position = new Vector3(RoadConst.GetRightBorderX(RoadPosition.MainMiddle, thisMainType), 0, 0);
				break;
			case MainType.Right:
				item_middle.position = new Vector3(RoadConst.GetCenterX(RoadPosition.MainRight, thisMainType), 0, 0);
				break;
			}
			Materials.ChangeMaterial(item_middle, vsn);
			item_middle.localPosition = new Vector3(item_middle.localPosition.x, item_middle.localPosition.y, first ? 0 : RoadConst.RoadEachLength);
		}

		// A DiFu piece is added at the far end under the door's x only when the next group id is
		// not 9, a door exists, the vsn changes at the next segment, the road is not open, and the
		// section is End, LevelUp or LevelUpEnd.
		if (itemGroupIdNext != 9 && item_middle != null && vsn != vsnNext && !isOpen)
		{		
			if (roadSection == RoadSection.End || roadSection == RoadSection.LevelUp || roadSection == RoadSection.LevelUpEnd)
			{
				Transform DiFu = itemPool.Spawn("DiFu");
				SetItemParent(DiFu, parent);
				DiFu.localPosition = new Vector3(item_middle.localPosition.x, DiFu.localPosition.y, RoadConst.RoadEachLength);
			}			
		}
		
	}

	/// <summary>
	/// The joint piece is shown only with a barrier; PingJie.SetTargetPosition is called whether or
	/// not it is shown.
	/// </summary>
	private void SetPingJieEnd(Transform PingJieEnd)
	{
		if (showDangBan || isDangBanModZero)
		{
			PingJieEnd.gameObject.SetActive(true);
		}
		else
		{
			PingJieEnd.gameObject.SetActive(false);
		}

		PingJie pingJie = PingJieEnd.GetComponent<PingJie>();
		if (pingJie != null)
		{
			pingJie.SetTargetPosition();
		}
	}

	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so (1, 2) always yields 1 here and in
	/// the two helpers below.
	/// </summary>
	private string GetOfficeStraightBuildingName()
	{
		int index = Random.Range(1, 2);
		return "OfficeBuilding_" + index;
	}

	private string GetCorridorStraightBuildingName()
	{
		int index = Random.Range(1, 2);
		return "CorridorBuilding_" + index;
	}
	private string GetElevatorStraightBuildingName()
	{
		int index = Random.Range(1, 2);
		return "ElevatorBuilding_" + index;
	}

	/// <summary>
	/// wallDecorateName is a field; for office roads it becomes null when a barrier is shown, which
	/// ends this step without spawning.
	/// </summary>
	private void CreateWallDecorate()
	{
		switch (roadType)
		{
		case RoadType.OfficeStraight:
			wallDecorateName = GetOfficeStraightWallDecorateName();
			break;
		case RoadType.CorridorStraight:
			wallDecorateName = GetCorridorStraightWallDecorateName();
			break;
		case RoadType.ElevatorStraight:
			wallDecorateName = GetElevatorStraightWallDecorateName();
			break;
		}

		if (wallDecorateName == null)
		{
			return;
		}

		wallDecorateTran = sceneObjPool.Spawn(wallDecorateName, base.transform);
		// Placed at offsetBase so the decoration follows the building's shifted position.
		wallDecorateTran.localPosition = offsetBase;

		switch (sceneType)
		{
		case SceneType.Office:
			SetOfficeWallDecorate();
			break;
		case SceneType.Corridor:
			SetCorridorWallDecorate();
			break;
		case SceneType.Elevator:
			break;
		}

		wallDecorateList.Add(wallDecorateTran);
	}

	private void SetCorridorWallDecorate()
	{
		string[] smtSplArr = ItemGroupData.Instance.GetSMainType(itemGroupId).Split('|');
		int count = smtSplArr.Length;
		Transform Left = wallDecorateTran.FindChild("Left");
		Transform Right = wallDecorateTran.FindChild("Right");
		// The child "Offset" plus the part count, e.g. "Offset3", holds the spacing. Left takes it
		// and Right its mirror, so an offset of (2,0,0) puts Left at x 2 and Right at x -2.
		Transform Offset = wallDecorateTran.FindChild("Offset" + count);
		Left.localPosition = Offset.localPosition;
		Right.localPosition = -Offset.localPosition;
	}

	private void SetOfficeWallDecorate()
	{
		Transform Top = wallDecorateTran.FindChild("Top");
		if (Top != null)
		{
			Transform DengGroup = Top.FindChild("DengGroup");
			if (DengGroup != null)
			{
				SetDengGroup(DengGroup);
			}
		}
	}

	private void SetDengGroup(Transform DengGroup)
	{
		if (IsShowDangBan())
		{
			return;
		}

		// Yields 1 or 2; the matching "DengGroup1" or "DengGroup2" child is enabled and all other
		// children are disabled.
		int index = Random.Range(1, 3);
		Transform dengGroup = DengGroup.FindChild("DengGroup" + index);
		for (int i = 0; i < DengGroup.childCount; i++)
		{
			Transform child = DengGroup.GetChild(i);
			if (child.name == dengGroup.name)
			{
				dengGroup.gameObject.SetActive(true);
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
		// Group 1 is hidden again unless the secondary type is None, leaving such segments with no
		// active light group.
		if (index == 1)
		{
			switch (secondaryType)
			{
			case SecondaryType.Left:
			case SecondaryType.Right:
			case SecondaryType.All:
				dengGroup.gameObject.SetActive(false);
				break;
			case SecondaryType.None:
				break;
			}
		}
	}

	private string GetOfficeStraightWallDecorateName()
	{
		if (!IsShowDangBan())
		{
			// Two independent draws, each 1 or 2, form names such as "OfficeWallDecorate_2#1".
			int index = Random.Range(1, 3);
			string wallDecorateName = "OfficeWallDecorate_" + index;
			index = Random.Range(1, 3);
			wallDecorateName = wallDecorateName + "#" + index;
			return wallDecorateName;
		}

		return null;
	}

	private string GetCorridorStraightWallDecorateName()
	{
		// Yields 1 to 5.
		int index = Random.Range(1, 6);
		return "CorridorWallDecorate_" + index;
	}

	private string GetElevatorStraightWallDecorateName()
	{
		int index = Random.Range(1, 2);
		return "ElevatorWallDecorate_" + index;
	}

	private void CreateEnvironment()
	{
		// Only office roads have an environment; corridor and elevator roads return before
		// anything is spawned.
		switch (roadType)
		{
		case RoadType.OfficeStraight:
			environmentName = GetOfficeStraightEnvironmentName();
			break;
		case RoadType.CorridorStraight:
			return;
		case RoadType.ElevatorStraight:
			return;
		}
		
		if (environmentName == null)
		{
			return;
		}

		environmentTran = sceneObjPool.Spawn(environmentName, base.transform);
		environmentTran.localPosition = offsetBase;

		switch (sceneType)
		{
		case SceneType.Office:
			SetOfficeEnvironment();
			break;
		}

		environmentList.Add(environmentTran);
	}

	private void SetOfficeEnvironment()
	{
		// Hides the piece on the secondary side. Left hides Left and Right hides Right, both
		// keeping Center. None shows both sides but no centre, and All hides all three.
		SecondaryType secondaryType = ItemGroupData.Instance.GetSecondaryType(itemGroupId);
		Transform Left = environmentTran.FindChild("Left");
		Transform Right = environmentTran.FindChild("Right");
		Transform Center = environmentTran.FindChild("Center");
		switch (secondaryType)
		{
		case SecondaryType.Left:
			Left.gameObject.SetActive(false);
			Right.gameObject.SetActive(true);
			Center.gameObject.SetActive(true);
			break;
		case SecondaryType.Right:
			Left.gameObject.SetActive(true);
			Right.gameObject.SetActive(false);
			Center.gameObject.SetActive(true);
			break;
		case SecondaryType.None:
			Left.gameObject.SetActive(true);
			Right.gameObject.SetActive(true);
			Center.gameObject.SetActive(false);
			break;
		case SecondaryType.All:
			Left.gameObject.SetActive(false);
			Right.gameObject.SetActive(false);
			Center.gameObject.SetActive(false);
			break;
		}

		// The VSN recolour applies only to active children, so hidden pieces keep their previous
		// materials.
		Transform vsnL = Left.Find("VSN");
		ChangeMaterial(vsnL);

		Transform vsnR = Right.Find("VSN");
		ChangeMaterial(vsnR);

		Transform VsnC = Center.Find("VSN");
		ChangeMaterial(VsnC);
	}

	private void ChangeMaterial(Transform vsnTf)
	{
		if (vsnTf != null)
		{
			if (vsnTf.gameObject.activeInHierarchy)
			{
				Materials.ChangeMaterial(vsnTf, vsn);
			}
		}
	}

	private string GetOfficeStraightEnvironmentName()
	{
		if (!IsShowDangBan())
		{
			// Range (1, 7) gives 1 to 6 and (1, 3) gives 1 or 2, e.g. "OfficeEnvironment_6#2".
			int index = Random.Range(1, 7);
			string environmentName = "OfficeEnvironment_" + index;
			index = Random.Range(1, 3);
			environmentName = environmentName + "#" + index;
			return environmentName;
		}

		return null;
	}

	private void SetDangBanReference()
	{
		showDangBan = false;
		// showDangBan is true only for LevelUp and LevelUpEnd sections.
		if (roadSection == RoadSection.LevelUp || roadSection == RoadSection.LevelUpEnd)
		{
			showDangBan = true;
		}
		else
		{
			showDangBan = false;
		}

		isDangBanModZero = false;
		// Even counters mark office segments for a barrier; e.g. roadFlag 4 gives 4 % 2 == 0.
		// Corridor and elevator roads are excluded just below.
		if (roadFlag % dangBanMod == 0)
		{
			isDangBanModZero = true;
		}

		if (roadType == RoadType.CorridorStraight || roadType == RoadType.ElevatorStraight)
		{
			isDangBanModZero = false;
		}

		// Resetting the manager's counter after a level-up barrier makes the next segment receive
		// 1, so the even-counter pattern restarts from there.
		if (showDangBan)
		{
			MonoSingletonBase<CreateRoadManage>.Instance.roadFlag = 0;
		}
	}

	private bool IsShowDangBan()
	{
		if (showDangBan || isDangBanModZero)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// For Left, x is the secondary area's left border plus half the building collider's width, so
	/// the building's left edge lies on that border: border -6 and width 4 give x -4. Right mirrors
	/// this from the right border, and other types return zero.
	/// </summary>
	private Vector3 GetOffSet(SecondaryType secondaryType)
	{
		Transform building = buildingTran.FindChild("Building");
		Bounds bounds = building.GetComponent<BoxCollider>().bounds;
		switch (secondaryType)
		{
		case SecondaryType.Left:
				return new Vector3(RoadConst.SecondaryLeft_LeftBorder(mainType) + bounds.size.x / 2, 0, 0);
		case SecondaryType.Right:
				return new Vector3(RoadConst.SecondaryRight_RightBorder(mainType) - bounds.size.x / 2, 0, 0);
		default:
			return Vector2.zero;
		}
	}
	/// <summary>
	/// Local position is zeroed on parenting, and callers then set the final placement. Every child
	/// goes into itemList so Reset despawns it into itemPool, and any ItemBase is initialised.
	/// </summary>
	private void SetItemParent(Transform child, Transform parent)
	{
		if (child != null)
		{
			child.parent = parent;
			child.localPosition = Vector3.zero;
			itemList.Add(child);

			ItemBase itemBase = child.GetComponent<ItemBase>();
			if (itemBase != null)
			{
				itemBase.Init();
			}
		}
	}
	/// <summary>
	/// Any road type other than the three straight types falls back to Office.
	/// </summary>
	private SceneType JudgeSceneType(RoadType roadType)
	{
		switch (roadType)
		{
		case RoadType.OfficeStraight:
			return SceneType.Office;
		case RoadType.CorridorStraight:
			return SceneType.Corridor;
		case RoadType.ElevatorStraight:
			return SceneType.Elevator;
		}
		return SceneType.Office;
	}
}
