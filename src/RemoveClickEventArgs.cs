using System;

namespace StartPlayerAndroid
{
    /// <summary>
    /// Carries the name of the player whose remove button was tapped.
    /// </summary>
    class RemoveClickEventArgs : EventArgs
    {
        public string Player { get; private set; }

        public RemoveClickEventArgs(string player)
        {
            Player = player;
        }
    }
}
