/*
 * Two static, mutable lists shared across the game, one of item names as strings and one of
 * ItemType values.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBaseConst
{
    /// <summary>
    /// 不能换道的物体
    /// </summary>
    public static List<string> CannotChangeItems = new List<string>() { "Elevator", "DamBoardElevator", "Door" };

    public static List<ItemType> CannotChangeItemTypes = new List<ItemType>() { ItemType.QiangBi };
}
