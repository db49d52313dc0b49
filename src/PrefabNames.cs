/// <summary>
/// Names of the panel element objects EndGame loads (its callers wrote them R.*Prefab; R is
/// Text elsewhere, so the three call sites name this holder). Like the other hidden string
/// holders, the values belong to data that is not part of this source and keep their defaults.
/// </summary>
public static class PrefabNames
{
	public static readonly string commonPanelsPrefab;
	public static readonly string loginPanelManagerPrefab;
	public static readonly string missionsPanelPrefab;
}
