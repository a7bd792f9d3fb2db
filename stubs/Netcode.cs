// Заглушка Netcode в режиме хоста: процесс и сервер, и клиент, RPC выполняется на месте
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton;
        public bool IsServer;
        public ulong LocalClientId => 0;

        /// <summary>
        /// StartHost here only sets Singleton and IsServer, whereas Unity's StartHost also starts
        /// the server and connects the local client.
        /// </summary>
        public void StartHost() => (Singleton, IsServer) = (this, true);
    }

    public class NetworkObject : MonoBehaviour
    {
        public ulong OwnerClientId;
        public bool IsSpawned;

        public void Spawn()
        {
            IsSpawned = true;
            // Spawn here skips Unity's check that it runs on a listening server and calls
            // OnNetworkSpawn at once.
            gameObject.components.OfType<NetworkBehaviour>().ToList().ForEach(behaviour => behaviour.OnNetworkSpawn());
        }

        public void Despawn()
        {
            IsSpawned = false;
            GameObject.scene.Remove(gameObject);
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool IsServer => NetworkManager.Singleton.IsServer;
        public bool IsOwner => NetworkObject.OwnerClientId == NetworkManager.Singleton.LocalClientId;
        public NetworkObject NetworkObject => GetComponent<NetworkObject>();
        public virtual void OnNetworkSpawn() { }
    }

    public struct NetworkObjectReference
    {
        NetworkObject networkObject;
        public static implicit operator NetworkObjectReference(NetworkObject networkObject) => new NetworkObjectReference { networkObject = networkObject };

        public bool TryGet(out NetworkObject networkObject) => (networkObject = this.networkObject) != null && networkObject.IsSpawned;
    }

    public class NetworkVariable<T>
    {
        public Action<T, T> OnValueChanged;
        T value;

        public T Value
        {
            get => value;
            set
            {
                T previous = this.value;
                this.value = value;
                if (!EqualityComparer<T>.Default.Equals(previous, value)) OnValueChanged?.Invoke(previous, value);
            }
        }
    }

    public class ServerRpcAttribute : Attribute { public bool RequireOwnership; }
    public class ClientRpcAttribute : Attribute { }
}

namespace Unity.Collections
{
    public struct FixedString128Bytes
    {
        string value;
        public static implicit operator FixedString128Bytes(string value) => new FixedString128Bytes { value = value };
        public override string ToString() => value ?? "";
    }
}
