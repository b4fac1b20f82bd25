/*
 * Runs a two-player lobby that switches from the room panel to the game board once both sides have
 * announced themselves over RPCs. Every frame, the side that owns the network view sends the mode
 * and a host-present call once a mode is set. The other side sends a client-present call. Both
 * presence flags are only ever set to true, and the player labels are rewritten each frame based
 * on ownership.
 */
using UnityEngine;

public class Room : MonoBehaviour 
{
	public GameObject hostPlayer;
	public GameObject challenger;
	public GameObject loading;
	public GameObject mode;
	public GameObject GameBoard;
	public GameObject room;
	private bool startCounting;
	private float countDown = 5;

	private bool hostIsHere;
	private bool clientIsHere;

	void Update ()
	{  

		if(Input.GetKeyDown(KeyCode.Escape))
		{ 
			// The mode is static, so it has to be cleared here or the next lobby would start
			// resending it at once.
			PassingValues.GameMode = string.Empty;
			Network.Disconnect();
			Application.LoadLevel ("MainMenuScene");
		}

		// Only the other side sends clientPresent.
		if(networkView.isMine && PassingValues.GameMode != string.Empty)
		{
			// These calls go out every frame rather than once, and RPCMode.All also runs them on
			// the sender, so the host marks itself present.
			networkView.RPC ("gameMode", RPCMode.All, PassingValues.GameMode);
			networkView.RPC ("hostPresent", RPCMode.All);
		}
		else if(!networkView.isMine){

			// This is sent every frame as well, and through RPCMode.All the client also sets its
			// own clientIsHere.
			networkView.RPC ("clientPresent", RPCMode.All);

		}

		// Each side opens the board only after it has received both calls, and the host sends
		// hostPresent only after a mode is chosen.
		if(hostIsHere && clientIsHere)
		{

			room.SetActive(false);
			GameBoard.SetActive (true);

		}

		if(networkView.isMine)
		{
			hostPlayer.GetComponent<tk2dTextMesh>().text = "Host Player: You ";
			hostPlayer.GetComponent<tk2dTextMesh>().Commit();
			
			challenger.GetComponent<tk2dTextMesh>().text = "Challenger: Other Player";
			challenger.GetComponent<tk2dTextMesh>().Commit();
		}
		else
		{
			hostPlayer.GetComponent<tk2dTextMesh>().text = "Host Player: Other Player";
			hostPlayer.GetComponent<tk2dTextMesh>().Commit();
			
			challenger.GetComponent<tk2dTextMesh>().text = "Challenger: You ";
			challenger.GetComponent<tk2dTextMesh>().Commit();
		}

	}

	[RPC]
	private void gameMode(string modegame)
	{
		PassingValues.GameMode = modegame;
		string modeText = string.Empty;

		// A mode string not listed here leaves modeText empty, so the label reads just "Game mode:
		// ".
		if(modegame == "wholenumber")
			modeText = "Whole Number";

		if(modegame == "integer")
			modeText = "Integer";
		
		if(modegame == "fraction")
			modeText = "Fraction";
		
		if(modegame == "radical")
			modeText = "Radical";
		
		mode.GetComponent<tk2dTextMesh>().text = string.Format("Game mode: {0}", modeText);
		mode.GetComponent<tk2dTextMesh>().Commit();
	}

	[RPC]
	private void startCount(float num)
	{
		loading.GetComponent<tk2dTextMesh>().text = "Game starting...";
		loading.GetComponent<tk2dTextMesh>().Commit();
	}

	[RPC]
	private void hostPresent()
	{
		hostIsHere = true;

	}
	
	[RPC]
	private void clientPresent()
	{
		
		clientIsHere = true;

	}
	
	[RPC]
	private void setCountDownTimer(float num)
	{
		countDown = num;
	}

}
