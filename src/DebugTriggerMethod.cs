/*
 * Gets Rewired player 0 in Start, then polls the held state of Fire01 and the press of Fire02 each
 * frame.
 */
using UnityEngine;
using Rewired;

public class DebugTriggerMethod : MonoBehaviour {
	private Player _playerController;

	private void Start() {
		_playerController = ReInput.players.GetPlayer(0);
	}

	// Update is called once per frame
	void Update () {
		if (_playerController.GetButton("Fire01")) {
		}

		if (_playerController.GetButtonDown("Fire02")) {
		}
	}
}
