/// <summary>
/// 击毁统计: counts the obstacles the player knocks away.
/// </summary>
public class DestroyController : MonoSingletonBase<DestroyController>
{
	/// <summary>
	/// 计算道具毁坏数量: one more obstacle destroyed.
	/// </summary>
	public void CalculateDestroyCount()
	{
		GameData.Instance.AddDestroyCount(1);
	}
}
