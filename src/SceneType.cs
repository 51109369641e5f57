/// <summary>
/// The three scene kinds: corridor, elevator and office.
/// </summary>
public enum SceneType
{
	Corridor,
	Elevator,
	Office
}
