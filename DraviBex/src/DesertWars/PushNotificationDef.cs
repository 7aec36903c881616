namespace DesertWars
{
	/// <summary>A local notification: its text keys, its rank when several fall close together (lower wins) and whether a new one replaces the pending ones.</summary>
	[System.Serializable]
	public class PushNotificationDef
	{
		public string Id;
		public int Priority;
		public bool IsExclusive;
		public string Caption;
		public string Description;
	}
}
