using System;

namespace DraviBex.Serialization
{
	/// <summary>
	/// Names the definitions page (list) that a Definitions field, or a module's [Dependency]
	/// definition list, is filled from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class GooglePageRefAttribute : Attribute
	{
		public readonly string PageName;

		public GooglePageRefAttribute(string pageName)
		{
			PageName = pageName;
		}
	}
}

namespace SharedLogicBase.Sources
{
	/// <summary>Game definitions loaded once at start and handed to the modules.</summary>
	public interface IGameDefinitions
	{
		void OnAfterDeserialize();
	}
}
