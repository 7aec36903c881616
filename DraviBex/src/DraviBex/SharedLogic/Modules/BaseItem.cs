/*
 * Serializable fields for an item: Id, name, icon, description and integer rarity.
 */
using System;
using DraviBex.Serialization;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
	[Serializable]
	public class BaseItem
	{
		public string Id;
		public string Name;
		public string Icon;
		public string Description;
		public int Rarity;
	}
}
