using DraviBex.SharedLogic;
using Newtonsoft.Json;
using UnityEngine;

namespace DesertWars
{
    /// <summary>
    /// Holds the game definitions, read from the Definitions data file among the resources.
    /// </summary>
    public class DefinitionsContainer
    {
        public Definitions Defs;

        public static DefinitionsContainer Load()
        {
            var defs = JsonConvert.DeserializeObject<Definitions>(Resources.Load<TextAsset>("Definitions").text);
            defs.OnAfterDeserialize();
            return new DefinitionsContainer { Defs = defs };
        }
    }
}
