/*
 * Serializable definition row linking a level number to an experience value and a tier, identified
 * by Id.
 */
using System;
using log4net;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    [Serializable]
    public class ExperienceDef
    {
        public string Id;
        public int Level;
        public int Experience;
        public int Tier;
    }
}
