// Stand-in for Unity's networking (UnityEngine.Networking): no second player and no traffic.
// isServer and isLocalPlayer are false until the host makes an object its local player on a host
// game, which also calls OnStartLocalPlayer; [Command] methods run in place; Spawn leaves the
// object as it is.
using System;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer => NetworkServer.active;
        public bool isLocalPlayer { get; private set; }
        public virtual void OnStartLocalPlayer() { }

        internal void MakeLocalPlayer() => isLocalPlayer = true;
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }

        public static void Spawn(GameObject obj) { }

        /// <summary>Belongs to the stand-in: starts a host game with this object as its local player.</summary>
        public static void AddLocalPlayer(GameObject player)
        {
            active = true;
            NetworkBehaviour[] behaviours = player.GetComponents<NetworkBehaviour>();
            foreach (NetworkBehaviour behaviour in behaviours) behaviour.MakeLocalPlayer();
            foreach (NetworkBehaviour behaviour in behaviours) behaviour.OnStartLocalPlayer();
        }
    }
}
