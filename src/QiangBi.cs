/// <summary>
/// 墙壁: a wall obstacle (itemType QiangBi). Invincibility and the hide-item skill leave it
/// standing, and a kicked obstacle stops in front of it.
/// </summary>
public class QiangBi : ObstacleBase
{
}
