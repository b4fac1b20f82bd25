using System;
using UnityEngine;

namespace IxdaRen.AndroidBluetoothMultiplayer.Examples {
        public class MultiplayerMenu : MonoBehaviour {
			public GameObject gameMode;
			public GameObject hostAndJoin;
			public GameObject room;
			string starting = string.Empty;
			
        private const string kLocalIp = "127.0.0.1";
        private const int kPort = 28000;
        private bool _initResult;
        private BluetoothMultiplayerMode _desiredMode;

        /// <summary>
        /// The mode is cleared so that Room does not pick up a mode left over from an earlier game
        /// before the host chooses one.
        /// </summary>
        private void Awake() {

// Reset gameplay mode
PassingValues.GameMode = string.Empty;

            // Initalize plugin
            _initResult = AndroidBluetoothMultiplayer.Initialize(
                "8ce255c0-200a-11e0-ac64-0800200c9a66" // Fixed Application UUID.
            );

            // Set verbose logging
            AndroidBluetoothMultiplayer.SetVerboseLog(true);

            #region Attach event handlers
            AndroidBluetoothMultiplayer.ListeningStarted += OnBluetoothListeningStarted;
            AndroidBluetoothMultiplayer.ListeningStopped += OnBluetoothListeningStopped;

            AndroidBluetoothMultiplayer.AdapterEnabled += OnBluetoothAdapterEnabled;
            AndroidBluetoothMultiplayer.AdapterEnableFailed += OnBluetoothAdapterEnableFailed;
            AndroidBluetoothMultiplayer.AdapterDisabled += OnBluetoothAdapterDisabled;

            AndroidBluetoothMultiplayer.DiscoverabilityEnabled += OnBluetoothDiscoverabilityEnabled;
            AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed += OnBluetoothDiscoverabilityEnableFailed;

            AndroidBluetoothMultiplayer.ConnectedToServer += OnBluetoothConnectedToServer;
            AndroidBluetoothMultiplayer.ConnectionToServerFailed += OnBluetoothConnectionToServerFailed;
            AndroidBluetoothMultiplayer.DisconnectedFromServer += OnBluetoothDisconnectedFromServer;

            AndroidBluetoothMultiplayer.ClientConnected += OnBluetoothClientConnected;
            AndroidBluetoothMultiplayer.ClientDisconnected += OnBluetoothClientDisconnected;

            AndroidBluetoothMultiplayer.DevicePicked += OnBluetoothDevicePicked;
            #endregion
        }

        /// <summary>
        /// Every handler attached in Awake is detached here, so the plugin's static events do not
        /// call into a destroyed menu after a scene change.
        /// </summary>
        private void OnDestroy() {
            #region Remove event handlers
            AndroidBluetoothMultiplayer.ListeningStarted -= OnBluetoothListeningStarted;
            AndroidBluetoothMultiplayer.ListeningStopped -= OnBluetoothListeningStopped;

            AndroidBluetoothMultiplayer.AdapterEnabled -= OnBluetoothAdapterEnabled;
            AndroidBluetoothMultiplayer.AdapterEnableFailed -= OnBluetoothAdapterEnableFailed;
            AndroidBluetoothMultiplayer.AdapterDisabled -= OnBluetoothAdapterDisabled;

            AndroidBluetoothMultiplayer.DiscoverabilityEnabled -= OnBluetoothDiscoverabilityEnabled;
            AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed -= OnBluetoothDiscoverabilityEnableFailed;

            AndroidBluetoothMultiplayer.ConnectedToServer -= OnBluetoothConnectedToServer;
            AndroidBluetoothMultiplayer.ConnectionToServerFailed -= OnBluetoothConnectionToServerFailed;
            AndroidBluetoothMultiplayer.DisconnectedFromServer -= OnBluetoothDisconnectedFromServer;

            AndroidBluetoothMultiplayer.ClientConnected -= OnBluetoothClientConnected;
            AndroidBluetoothMultiplayer.ClientDisconnected -= OnBluetoothClientDisconnected;

            AndroidBluetoothMultiplayer.DevicePicked -= OnBluetoothDevicePicked;
            #endregion
        }

        /// <summary>
        /// Does nothing when plugin initialisation failed. When Bluetooth is off, the server start
        /// is put off until OnBluetoothAdapterEnabled fires.
        /// </summary>
        private void hostPressed() {
            if (_initResult) {
                // Turn server on
                BluetoothMultiplayerMode currentMode = AndroidBluetoothMultiplayer.GetCurrentMode();
                if (currentMode == BluetoothMultiplayerMode.None) {
                
                    // Make device discoverable and start listening for connections
                    if (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled()) {
                        // Make device discoverable via Bluetooth for 2 minutes
                        AndroidBluetoothMultiplayer.RequestEnableDiscoverability(120);

                        // Make sure we've disconnected from Unity networking
                        Network.Disconnect();

                        // Start server to wait for connections
                        AndroidBluetoothMultiplayer.StartServer(kPort);
                    }
                    else {
                        // Request discoverability, which also enables Bluetooth. OnBluetoothAdapterEnabled in this class will be called after that
                        _desiredMode = BluetoothMultiplayerMode.Server;
                        // Discoverability is requested for 120 seconds.
                        AndroidBluetoothMultiplayer.RequestEnableDiscoverability(120);
                    }
                }
                else {
                    // Disconnect from Unity networking
                    Network.Disconnect();
                }
            }
        }
		
		void Update ()
		{

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackToMenu();
			}

		}

		/// <summary>
		/// Sent to all peers, so host and client both store the same game mode.
		/// </summary>
		[RPC]
		public void modeGame(string mode){

			PassingValues.GameMode = mode;

		}

		/// <summary>
		/// Sent to all peers, so both sides agree on who moves first.
		/// </summary>
		[RPC]
		public void firstTurn(string player){
			
			PassingValues.startingTurn = player;

		}

		/// <summary>
		/// Each mode button sends the mode to every peer, then swaps the mode picker for the room
		/// panel.
		/// </summary>
		public void multiWholeClick()
		{
			networkView.RPC ("modeGame", RPCMode.All, "wholenumber");
			gameMode.SetActive (false);
			room.SetActive (true);
	
		}

		public void multiIntegerClick()
		{
			networkView.RPC ("modeGame", RPCMode.All, "integer");
			gameMode.SetActive (false);
			room.SetActive (true);

	
		}
		
		public void multiFractionClick()
		{
			networkView.RPC ("modeGame", RPCMode.All, "fraction");
			gameMode.SetActive (false);
			room.SetActive (true);

		}

		public void multiRadicalClick()
		{
			networkView.RPC ("modeGame", RPCMode.All, "radical");
			gameMode.SetActive (false);
			room.SetActive (true);


		}

		public void multiBackClick ()
		{
			PassingValues.GameMode = string.Empty;
			Network.Disconnect();
			Application.LoadLevel ("MainMenuScene");

		}

		

		/// <summary>
		/// When Bluetooth is off, the device picker is put off until OnBluetoothAdapterEnabled
		/// fires.
		/// </summary>
		private void joinPressed() {
            if (_initResult) {
                // Open connection to server
                BluetoothMultiplayerMode currentMode = AndroidBluetoothMultiplayer.GetCurrentMode();
                if (currentMode == BluetoothMultiplayerMode.None) {
                    if (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled()) {
                        // Now, disconnect from Unity networking
                        Network.Disconnect();

                        // Now, show device picker
                        AndroidBluetoothMultiplayer.ShowDeviceList(false);
                    }
                    else {
                        // First, we request Bluetooth to be enabled. OnBluetoothAdapterEnabled in this class will be called after that
                        _desiredMode = BluetoothMultiplayerMode.Client;
                        AndroidBluetoothMultiplayer.RequestEnableBluetooth();
                    }
                }
                else {
                    // Disconnect from Unity networking
                    Network.Disconnect();
                }
            }
        }


        /// <summary>
        /// Exceptions from stopping the plugin are ignored, so the disconnect and the return to the
        /// menu always run.
        /// </summary>
        private void OnBackToMenu() {
            // Stop server and close all connections
            try {
                AndroidBluetoothMultiplayer.StopDiscovery();
                AndroidBluetoothMultiplayer.Stop();
            }
            catch {
            }

            // Tell Unity networking to disconnect
            Network.Disconnect();

            // Go back to main menu
			Application.LoadLevel ("MainMenuScene");
        }

        /// <summary>
        /// Unity's server is started on kPort only after Bluetooth is listening; connections are
        /// limited to 4.
        /// </summary>
        private void OnBluetoothListeningStarted() {
            // Event when device starts accepting connections
            Debug.Log("Event - ListeningStarted");

            // Begin accepting connections from clients
            Network.InitializeServer(4, kPort, false);
        }

        private void OnBluetoothListeningStopped() {
            // Event when device stops accepting connections
            Debug.Log("Event - ListeningStopped");

            // Cleanup
            AndroidBluetoothMultiplayer.Stop();
        }

        private void OnBluetoothDevicePicked(BluetoothDevice device) {
            // Event when user picks device from device list
            Debug.Log("Event - DevicePicked: " + BluetoothExamplesTools.FormatDevice(device));

            // Connect to server
            AndroidBluetoothMultiplayer.Connect(device.Address, kPort);
        }

        private void OnBluetoothClientDisconnected(BluetoothDevice device) {
            // Event when client disconnects from our device
            Debug.Log("Event - ClientDisconnected: " + BluetoothExamplesTools.FormatDevice(device));

            // Do Unity networking cleanup
            Network.Disconnect();
			Application.LoadLevel ("MainMenuScene");
        }

        private void OnBluetoothClientConnected(BluetoothDevice device) {
            // Event when client has connected to our device
            Debug.Log("Event - ClientConnected: " + BluetoothExamplesTools.FormatDevice(device));
        }

        private void OnBluetoothDisconnectedFromServer(BluetoothDevice device) {
            // Event when we've disconnected from server
            Debug.Log("Event - DisconnectedFromServer: " + BluetoothExamplesTools.FormatDevice(device));

            // Do Unity networking cleanup
            Network.Disconnect();
			Application.LoadLevel ("MainMenuScene");
        }

        private void OnBluetoothConnectionToServerFailed(BluetoothDevice device) {
            // Event when failed to connect to server
            Debug.Log("Event - ConnectionToServerFailed: " + BluetoothExamplesTools.FormatDevice(device));
        }

        /// <summary>
        /// After the Bluetooth link is up, the client connects Unity networking to the local
        /// address on the same port.
        /// </summary>
        private void OnBluetoothConnectedToServer(BluetoothDevice device) {
            // Event when client has connected to a server
            Debug.Log("Event - ConnectedToServer: " + BluetoothExamplesTools.FormatDevice(device));

            // Now we can use Unity networking as expected
            Network.Connect(kLocalIp, kPort);
        }

        private void OnBluetoothAdapterDisabled() {
            // Event when device's Bluetooth adapter has been disabled
            Debug.Log("Event - AdapterDisabled");
			Application.LoadLevel ("MainMenuScene");
        }

        private void OnBluetoothAdapterEnableFailed() {
            // Event when user has denied turning Bluetooth adapter on or internal error occurred
            Debug.Log("Event - AdapterEnableFailed");
			Application.LoadLevel ("MainMenuScene");
        }

        /// <summary>
        /// Carries on the host or join request that had to wait for Bluetooth, then clears it so a
        /// later adapter event does not repeat it.
        /// </summary>
        private void OnBluetoothAdapterEnabled() {
            // Event when device's Bluetooth adapter has become enabled
            Debug.Log("Event - AdapterEnabled");

            // If user has just pressed the host/join button, continue with the requested mode
            switch (_desiredMode) {
                case BluetoothMultiplayerMode.Server: {
                    // Make sure we've disconnected from Unity networking
                    Network.Disconnect();

                    // Start server to wait for connections
                    AndroidBluetoothMultiplayer.StartServer(kPort);
                    break;
                }
                case BluetoothMultiplayerMode.Client: {
                    // Make sure we've disconnected from Unity networking
                    Network.Disconnect();

                    // Now, show device picker
                    AndroidBluetoothMultiplayer.ShowDeviceList(false);
                    break;
                }
            }
            _desiredMode = BluetoothMultiplayerMode.None;
        }

        private void OnBluetoothDiscoverabilityEnableFailed() {
            // Event when user declined making device discoverable
            Debug.Log("Event - DiscoverabilityEnableFailed");

            // Let's just go back to menu
            OnBackToMenu();
        }

        private void OnBluetoothDiscoverabilityEnabled(int discoverabilityDuration) {
            // Event when user has accepted making the device discoverable
            Debug.Log(String.Format(
                "Event - DiscoverabilityEnabled: {0} seconds", discoverabilityDuration
            ));
        }

        // *** UNITY NETWORKING EVENT HANDLERS ***

        private void OnPlayerDisconnected(NetworkPlayer player) {
            Debug.Log("Player disconnected: " + player.GetHashCode());
            Network.RemoveRPCs(player);
            Network.DestroyPlayerObjects(player);
            Application.LoadLevel("MainMenuScene");
        }

        /// <summary>
        /// The plugin is stopped so Android releases the port; otherwise later connections to
        /// servers fail.
        /// </summary>
        private void OnFailedToConnect(NetworkConnectionError error) {
            Debug.Log("Can't connect to the networking server");

            // Make sure Android doesn't keep our port - it will prevent us from connecting to servers after that
            AndroidBluetoothMultiplayer.Stop();
        }

        private void OnDisconnectedFromServer() {
            Debug.Log("Disconnected from server");

            // Make sure Android doesn't keep our port - it will prevent us from connecting to servers after that
            AndroidBluetoothMultiplayer.Stop();
            Application.LoadLevel("MainMenuScene");
        }

        /// <summary>
        /// Runs on the joining side, which is named "2 Player". It also draws the first turn and
        /// sends it to all peers.
        /// </summary>
        private void OnConnectedToServer() {
            Debug.Log("Connected to server");

            // *** Successfully connected ***
            hostAndJoin.SetActive(false);
			room.SetActive(true);
			PassingValues.RoomStart = true;

			// Player naming
				PassingValues.MyNaming = "2 Player";
				PassingValues.OpponentNaming = "1 Player";
				
				// Random.Range with ints leaves out its upper bound, so this gives 1 to 7. Values
				// 5 to 7 give "2 Player" (3 of 7) and 1 to 4 give "1 Player" (4 of 7).
				int randomStart = UnityEngine.Random.Range (1, 8);
				if(randomStart > 4){
					PassingValues.startingTurn = "2 Player";
					starting = "2 Player";
					networkView.RPC ("firstTurn", RPCMode.All, "2 Player");
					
				}else if (randomStart < 5){
					PassingValues.startingTurn = "1 Player";
					starting = "1 Player";
					networkView.RPC ("firstTurn", RPCMode.All, "1 Player");
					
				}

        }

        /// <summary>
        /// The host is named "1 Player" and goes on to pick the game mode.
        /// </summary>
        private void OnServerInitialized() {
            Debug.Log("Server initialized");

            // Hide stuff
            if (Network.isServer) {
                hostAndJoin.SetActive(false);
				gameMode.SetActive(true);
				PassingValues.MyNaming = "1 Player";
				PassingValues.OpponentNaming = "2 Player";
            }

        }
    }
}
