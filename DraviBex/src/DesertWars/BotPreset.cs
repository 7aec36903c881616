namespace DesertWars
{
	/// <summary>A row of the bot presets page; nothing in this tree reads its columns yet.</summary>
	[System.Serializable]
	public class BotPreset
	{
	}
}
