using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace DraviBex.Chests
{
    /// <summary>Shows one reward of a chest.</summary>
    public abstract class ChestsRewardDrawer : MonoBehaviour
    {
        public abstract void Draw(ChestsRewardDef chestsRewardDef);
    }
}
