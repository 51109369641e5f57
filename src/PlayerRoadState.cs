/// <summary>
/// Road kinds under the player: straight road, low bridge or tunnel.
/// </summary>
public enum PlayerRoadState
{
	StraightRoad,
	LowBridge,
	TunnelRoad
}
