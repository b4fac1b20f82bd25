// Stand-in for the Android Bluetooth multiplayer plugin: not the plugin, and no Bluetooth device.
// It answers as the phone would, at once: the other copy of the game on this machine stands for the
// device picked, and Unity's networking (the Unity stand-in) carries the game between the two.
using System;

namespace IxdaRen.AndroidBluetoothMultiplayer {
	public enum BluetoothMultiplayerMode {
		None,
		Server,
		Client
	}

	public class BluetoothDevice {
		public string Name;
		public string Address;
	}

	public static class AndroidBluetoothMultiplayer {
		static BluetoothMultiplayerMode mode = BluetoothMultiplayerMode.None;

		/// <summary>
		/// The state of the adapter; Bluetooth starts off.
		/// </summary>
		public static bool isBluetoothEnabled;

		/// <summary>
		/// Setting for tests and tries, off by default: the user declines the system's prompts.
		/// </summary>
		public static bool declinePrompts;

		public static event Action ListeningStarted;
		public static event Action ListeningStopped;
		public static event Action AdapterEnabled;
		public static event Action AdapterEnableFailed;
		public static event Action AdapterDisabled;
		public static event Action<int> DiscoverabilityEnabled;
		public static event Action DiscoverabilityEnableFailed;
		public static event Action<BluetoothDevice> ConnectedToServer;
		public static event Action<BluetoothDevice> ConnectionToServerFailed;
		public static event Action<BluetoothDevice> DisconnectedFromServer;
		public static event Action<BluetoothDevice> ClientConnected;
		public static event Action<BluetoothDevice> ClientDisconnected;
		public static event Action<BluetoothDevice> DevicePicked;

		public static bool Initialize (string uuid) {
			return true;
		}

		public static void SetVerboseLog (bool isEnabled) {
		}

		public static BluetoothMultiplayerMode GetCurrentMode () {
			return mode;
		}

		public static bool GetIsBluetoothEnabled () {
			return isBluetoothEnabled;
		}

		public static void RequestEnableBluetooth () {
			if (declinePrompts) {
				raise (AdapterEnableFailed);
				return;
			}
			isBluetoothEnabled = true;
			raise (AdapterEnabled);
		}

		/// <summary>
		/// Discoverability turns Bluetooth on as well.
		/// </summary>
		public static void RequestEnableDiscoverability (int discoverableDuration) {
			if (declinePrompts) {
				raise (DiscoverabilityEnableFailed);
				return;
			}
			if (!isBluetoothEnabled) {
				isBluetoothEnabled = true;
				raise (AdapterEnabled);
			}
			if (DiscoverabilityEnabled != null)
				DiscoverabilityEnabled (discoverableDuration);
		}

		public static void StartServer (int port) {
			mode = BluetoothMultiplayerMode.Server;
			raise (ListeningStarted);
		}

		public static void ShowDeviceList (bool showAllDeviceTypes) {
			BluetoothDevice device = new BluetoothDevice ();
			device.Name = "The other copy on this machine";
			device.Address = "00:00:00:00:00:00";
			if (DevicePicked != null)
				DevicePicked (device);
		}

		public static void Connect (string address, int port) {
			mode = BluetoothMultiplayerMode.Client;
			BluetoothDevice device = new BluetoothDevice ();
			device.Address = address;
			if (ConnectedToServer != null)
				ConnectedToServer (device);
		}

		public static void StopDiscovery () {
		}

		public static void Stop () {
			BluetoothMultiplayerMode was = mode;
			mode = BluetoothMultiplayerMode.None;
			if (was == BluetoothMultiplayerMode.Server)
				raise (ListeningStopped);
		}

		static void raise (Action handler) {
			if (handler != null)
				handler ();
		}
	}
}

namespace IxdaRen.AndroidBluetoothMultiplayer.Examples {
	public static class BluetoothExamplesTools {
		public static string FormatDevice (BluetoothDevice device) {
			return device == null ? "null" : string.Format ("{0} [{1}]", device.Name, device.Address);
		}
	}
}
