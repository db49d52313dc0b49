/// <summary>
/// Names of the panel element objects EndGame loads as R.*Prefab (R is Text elsewhere, so its
/// three call sites name this holder). Like the other hidden string holders, its values keep
/// their defaults.
/// </summary>
public static class PrefabNames
{
	public static readonly string commonPanelsPrefab;
	public static readonly string loginPanelManagerPrefab;
	public static readonly string missionsPanelPrefab;
}
