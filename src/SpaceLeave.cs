/*
 * An item that hides itself and starts the return from space.
 */
using UnityEngine;

/**离开太空**/
public class SpaceLeave : SpaceItemBase {

	public override void GetItem(){ 
		HideItem ();

		//离开太空
		SpaceGameController.Instance.LeaveGame ();

	}
}
