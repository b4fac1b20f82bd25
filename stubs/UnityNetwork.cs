// Stand-in for Unity 4's built-in networking (Network, NetworkView and RPCs): not Unity's, it links
// two running copies of the game on this machine over TCP on the loopback address only. What
// arrives is handled in the frame loop; there are no buffered RPCs and no objects made over the
// network.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public enum RPCMode {
		Server,
		Others,
		All
	}

	public enum NetworkConnectionError {
		NoError,
		CreateSocketOrThreadFailure,
		ConnectionFailed
	}

	[AttributeUsage (AttributeTargets.Method)]
	public class RPC : Attribute {
	}

	public struct NetworkPlayer {
		internal int id;

		public override int GetHashCode () {
			return id;
		}
	}

	public class NetworkView : Behaviour {
		/// <summary>
		/// The host owns every view; so does a copy that is not connected.
		/// </summary>
		public bool isMine { get { return !Network.isClient; } }

		public void RPC (string name, RPCMode mode, params object[] args) {
			if (mode == RPCMode.All || (mode == RPCMode.Server && Network.isServer))
				Network.deliver (gameObject, name, args);
			if (mode != RPCMode.Server || Network.isClient)
				Network.send (gameObject.name, name, args);
		}
	}

	public static class Network {
		class Peer {
			public TcpClient client;
			public BinaryWriter writer;
			public NetworkPlayer player;
		}

		static ConcurrentQueue<Action> arrived = new ConcurrentQueue<Action> ();
		static List<Peer> peers = new List<Peer> ();
		static TcpListener listener;
		static int lastPlayer;

		public static bool isServer { get; private set; }

		public static bool isClient { get; private set; }

		/// <summary>
		/// useNat is ignored in this stub; Unity would try NAT punch-through when it is true.
		/// </summary>
		public static NetworkConnectionError InitializeServer (int connections, int listenPort, bool useNat) {
			TcpListener server = new TcpListener (IPAddress.Loopback, listenPort);
			try {
				server.Server.SetSocketOption (SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				server.Start (connections);
			} catch (SocketException e) {
				Debug.LogError ("Failed to initialize network interface: " + e.Message);
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			listener = server;
			isServer = true;
			new Thread (() => {
				try {
					while (true) {
						TcpClient client = server.AcceptTcpClient ();
						arrived.Enqueue (() => {
							if (listener == server)
								open (client, "OnPlayerConnected");
							else
								client.Close ();
						});
					}
				} catch (SocketException) {
				} catch (ObjectDisposedException) {
				}
			}) { IsBackground = true }.Start ();
			arrived.Enqueue (() => broadcast ("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		/// <summary>
		/// Connects to the loopback address whatever address is named: the other copy runs on this
		/// machine.
		/// </summary>
		public static NetworkConnectionError Connect (string IP, int remotePort) {
			TcpClient client = new TcpClient ();
			try {
				client.Connect (IPAddress.Loopback, remotePort);
			} catch (SocketException) {
				client.Close ();
				arrived.Enqueue (() => broadcast ("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
				return NetworkConnectionError.ConnectionFailed;
			}
			isClient = true;
			arrived.Enqueue (() => open (client, "OnConnectedToServer"));
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect () {
			if (listener != null)
				listener.Stop ();
			listener = null;
			foreach (Peer p in peers)
				p.client.Close ();
			peers.Clear ();
			isServer = false;
			isClient = false;
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity removes the buffered RPCs sent by that player.
		/// </summary>
		public static void RemoveRPCs (NetworkPlayer player) {
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity destroys the objects that player made with
		/// Network.Instantiate.
		/// </summary>
		public static void DestroyPlayerObjects (NetworkPlayer player) {
		}

		static void open (TcpClient client, string message) {
			Peer peer = new Peer ();
			peer.client = client;
			peer.writer = new BinaryWriter (client.GetStream ());
			peer.player.id = ++lastPlayer;
			peers.Add (peer);
			new Thread (() => read (peer)) { IsBackground = true }.Start ();
			if (isServer)
				broadcast (message, peer.player);
			else
				broadcast (message);
		}

		/// <summary>
		/// Each RPC is the object's name, the method's name and its arguments, each marked s, i or
		/// f for string, int or float.
		/// </summary>
		static void read (Peer peer) {
			try {
				BinaryReader reader = new BinaryReader (peer.client.GetStream ());
				while (true) {
					string objectName = reader.ReadString ();
					string method = reader.ReadString ();
					object[] args = new object[reader.ReadInt32 ()];
					for (int i = 0; i < args.Length; i++) {
						char type = reader.ReadChar ();
						args [i] = type == 's' ? reader.ReadString () : type == 'i' ? (object) reader.ReadInt32 () : reader.ReadSingle ();
					}
					arrived.Enqueue (() => {
						if (peers.Contains (peer))
							deliver (Object.scene.Find (o => o.name == objectName), method, args);
					});
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			arrived.Enqueue (() => {
				if (!peers.Remove (peer))
					return;
				if (isServer) {
					broadcast ("OnPlayerDisconnected", peer.player);
				} else {
					isClient = false;
					broadcast ("OnDisconnectedFromServer");
				}
			});
		}

		internal static void send (string objectName, string method, object[] args) {
			foreach (Peer peer in peers) {
				peer.writer.Write (objectName);
				peer.writer.Write (method);
				peer.writer.Write (args.Length);
				// Only int, float and string arguments cross in this stub; any other type fails
				// the string cast, unlike Unity.
				foreach (object arg in args) {
					if (arg is int) {
						peer.writer.Write ('i');
						peer.writer.Write ((int) arg);
					} else if (arg is float) {
						peer.writer.Write ('f');
						peer.writer.Write ((float) arg);
					} else {
						peer.writer.Write ('s');
						peer.writer.Write ((string) arg);
					}
				}
				peer.writer.Flush ();
			}
		}

		internal static void deliver (GameObject target, string method, object[] args) {
			if (target != null)
				foreach (Component c in target.components.ToArray ()) {
					MonoBehaviour script = c as MonoBehaviour;
					MethodInfo m = script == null ? null : script.find (method);
					if (m != null && m.IsDefined (typeof (RPC), false)) {
						script.call (method, args);
						return;
					}
				}
			Debug.LogError ("RPC call failed because the function '" + method + "' does not exist in any script attached to the object");
		}

		internal static void poll () {
			Action action;
			while (arrived.TryDequeue (out action))
				action ();
		}

		static void broadcast (string message, params object[] args) {
			foreach (Object o in Object.FindObjectsOfType (typeof (GameObject)))
				(o as GameObject).SendMessage (message, args);
		}
	}
}
