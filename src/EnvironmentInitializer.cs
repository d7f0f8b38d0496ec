/*
 * Sets up a match in Awake by spawning the two chosen fighters and their animated sumo
 * counterparts, placing them facing each other, and linking them. Each Controls gets the
 * opponent's chest, the Sumo scripts and the shared Punch component get both animators and
 * controls, and each Lookat targets the other fighter. Player 2's hierarchy also gets layers and
 * death tags, and the selected arena is spawned last. The public methods forward each player's UI
 * button events to that player's Controls, so they rely on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnvironmentInitializer : MonoBehaviour {
	

	public List<GameObject> players;
	public List<GameObject> arenas;
	public List<GameObject> animSumos;

	public List<string> deadNames;

	GameObject player1;
	GameObject player2;

	GameObject sumo1;
	GameObject sumo2;

	Controls player1controls;
	Controls player2controls;

	AI player2AI;

	Punch punchRef;
	Transform[] p1Childs;
	Transform[] p2Childs;

	Sumo sumoScript1;
	Sumo sumoScript2;

	Animator animator1;
	Animator animator2;

	void Awake() {

		punchRef = GameObject.Find("ScriptManager").GetComponent<Punch> ();
			
		// Both ids index both players and animSumos, so the two lists must list characters in the
		// same order; equal ids simply spawn the same prefab twice.
		player1 = Instantiate (players [GlobalValues.player1Id]);
		player2 = Instantiate (players [GlobalValues.player2Id]);

		sumo1 = Instantiate (animSumos [GlobalValues.player1Id]);
		sumo2 = Instantiate (animSumos [GlobalValues.player2Id]);

		player1.name = "Player1";
		player2.name = "Player2";

		sumo1.name = "Sumo1";
		sumo2.name = "Sumo2";

		Quaternion p1Rot = player1.transform.rotation;
		Quaternion s1Rot = sumo1.transform.rotation;

		Quaternion p2Rot = player2.transform.rotation;
		Quaternion s2Rot = sumo2.transform.rotation;

		// Keeps the prefab's x and z tilt but sets yaw: 90 turns forward to +x, so player 1 at x
		// -3.14 faces player 2 at x 3.14, whose -90 faces back.
		player1.transform.localEulerAngles = new Vector3(p1Rot.eulerAngles.x, 90.0f,p1Rot.eulerAngles.z);
		sumo1.transform.localEulerAngles = new Vector3(s1Rot.eulerAngles.x, 90.0f,s1Rot.eulerAngles.z);
		player1.transform.position = new Vector3 (-3.14f, -157.82f, 1.23f);
		sumo1.transform.position = new Vector3 (-2.98f, -157.4f, 1.23f);

		player2.transform.localEulerAngles = new Vector3(p2Rot.eulerAngles.x, -90.0f,p2Rot.eulerAngles.z);
		sumo2.transform.localEulerAngles = new Vector3(s2Rot.eulerAngles.x, -90.0f,s2Rot.eulerAngles.z);
		player2.transform.position = new Vector3 (3.14f, -157.82f, 1.23f);
		sumo2.transform.position = new Vector3 (2.98f, -157.4f, 1.23f);

		player1controls = player1.GetComponent<Controls> ();
		player2controls = player2.GetComponent<Controls> ();

		sumoScript1 = sumo1.GetComponent<Sumo>();
		sumoScript2 = sumo2.GetComponent<Sumo>();

		animator1 = sumo1.GetComponent<Animator> ();
		animator2 = sumo2.GetComponent<Animator> ();

		// Both Sumo scripts get the same pair of animators, so each can drive or read either side.
		sumoScript1.player1 = animator1;
		sumoScript1.player2 = animator2;

		sumoScript2.player1 = animator1;
		sumoScript2.player2 = animator2;

		punchRef.Player1 = animator1;
		punchRef.Player2 = animator2;
					
		// Relies on every fighter prefab holding its chest Rigidbody at child 10 of its first
		// child; a different hierarchy throws or picks the wrong part.
		player1controls.OpponentChest = player2.transform.GetChild(0).GetChild(10).GetComponent<Rigidbody> ();
		player2controls.OpponentChest = player1.transform.GetChild(0).GetChild(10).GetComponent<Rigidbody> ();

		// Player 2's AI is switched on only in the SingleMode scene, and it then aims at player
		// 1's chest transform.
		if(Application.loadedLevelName.Equals("SingleMode")) {
			player2AI = player2.GetComponent<AI> ();
			player2AI.OpponentChest = player1.transform.GetChild(0).GetChild(10);
            player2AI.enabled = true;
        }

		punchRef.FightingSumo1 = player1controls;
		punchRef.FightingSumo2 = player2controls;

        punchRef.p1Root = player1;
        punchRef.p2Root = player2;

        player2.transform.GetChild(0).GetChild(7).GetComponent<Lookat> ().sphere = player1.transform.GetChild(0).GetChild(7).gameObject;
		player1.transform.GetChild(0).GetChild(7).GetComponent<Lookat> ().sphere = player2.transform.GetChild(0).GetChild(7).gameObject;

		// Passing true includes inactive parts, so they also get the layer and tag.
		p1Childs = player1.GetComponentsInChildren<Transform> (true);
		p2Childs = player2.GetComponentsInChildren<Transform> (true);

		foreach (Transform child in p1Childs) {
			child.gameObject.layer = 8;
		}

		foreach (Transform child in p2Childs) {
			child.gameObject.layer = 9;
			// Parts named in deadNames become PlayerDead, which counts as death on both Ground and
			// MustGameOver; every other part becomes player2Dead, which only MustGameOver catches
			// because it contains Dead.
			if(deadNames.Contains(child.gameObject.name)) {
				child.gameObject.tag = "PlayerDead";
			} else {
				child.gameObject.tag = "player2Dead";
			}
		}
	    Instantiate (arenas [GlobalValues.arenaId]);
	}

	/// <summary>
	/// Up and Exit both call OnPointerExitForward, so releasing the move button or sliding off it
	/// ends forward movement.
	/// </summary>
	public void player1_Single_Punch_Down() {
		player1controls.PrimaryAction();
	}
	public void player1_Single_Punch_Up() {
		player1controls.PrimaryActionUp();
	}
	public void player1_Double_Punch_Down() {
		player1controls.SecondaryAction();
	}
	public void player1_Double_Punch_Up() {
		player1controls.SecondaryUpAction();
	}
	public void player1_Move_Pointer_Down() {
		player1controls.OnPointerEnterForward();
	}
	public void player1_Move_Pointer_Up() {
		player1controls.OnPointerExitForward();
	}
	public void player1_Move_Pointer_Exit() {
		player1controls.OnPointerExitForward();
	}

	public void player2_Single_Punch_Down() {
		player2controls.PrimaryAction();
	}
	public void player2_Single_Punch_Up() {
		player2controls.PrimaryActionUp();
	}
	public void player2_Double_Punch_Down() {
		player2controls.SecondaryAction();
	}
	public void player2_Double_Punch_Up() {
		player2controls.SecondaryUpAction();
	}
	public void player2_Move_Pointer_Down() {
		player2controls.OnPointerEnterForward();
	}
	public void player2_Move_Pointer_Up() {
		player2controls.OnPointerExitForward();
	}
	public void player2_Move_Pointer_Exit() {
		player2controls.OnPointerExitForward();
	}
}
