using System;

namespace DraviBex.ServerClientUtils
{
    /// <summary>The time that the client shares with the shared logic's commands.</summary>
    public class SharedTime
    {
        public DateTime Now => DateTime.UtcNow;
    }
}
