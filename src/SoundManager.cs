/*
 * Plays one-shot sound effects for wins, turn and round changes, terminal and mainframe use,
 * moves, and door hits and breaks. It uses the AudioSource that RequireComponent ensures on the
 * object. Other scripts reach it through the static instance, which is only assigned in Start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;

	public AudioClip sfxWinCorp;
	public AudioClip sfxWinHacker;

	public AudioClip sfxTurnChange;
	public AudioClip sfxRoundChange;

	public AudioClip sfxTerminalUse;
	public AudioClip sfxMainframeUse;

	public AudioClip sfxMoveCorp;
	public AudioClip sfxMoveHacker;

	public AudioClip sfxDoorHit;
	public AudioClip sfxDoorBreak;


	// Use this for initialization
	void Start () {
		instance = this;

	}
	
	public void WinCorp(){
		// PlayOneShot lets clips overlap instead of cutting off one that is still playing.
		audio.PlayOneShot (sfxWinCorp);
	}

	public void WinHacker(){
		audio.PlayOneShot (sfxWinHacker);
	}

	public void TerminalUse(){
		audio.PlayOneShot (sfxTerminalUse);
	}	
	
	public void MainframeUse(){
		audio.PlayOneShot (sfxMainframeUse);
	}	
	
	public void TurnChange(){
		audio.PlayOneShot (sfxTurnChange);
	}	
	
	public void RoundChange(){
		audio.PlayOneShot (sfxRoundChange);
	}	
	
	public void MoveCorp(){
		audio.PlayOneShot (sfxMoveCorp);
	}

	public void MoveHacker(){
		audio.PlayOneShot (sfxMoveHacker);
	}

	public void DoorHit(){
		audio.PlayOneShot (sfxDoorHit);
	}

	public void DoorBreak(){
		audio.PlayOneShot (sfxDoorBreak);
	}
}
