/*
 * Runs the player's death and respawn cycle from engine events. PlayerDeath hides the sprite and
 * light and then raises GameOver. RespawnStart, sent directly or after RespawnTimer's delay,
 * returns the player and camera to their recorded start positions. Events arrive only between
 * OnEnable and OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class GameManager : MMSingleton<GameManager>,
			MMEventListener<CorgiEngineEvent>
{
	public bool gameHasStarted;
	protected Vector3 startLocation;

	protected override void Awake()
	{
		base.Awake();
		gameHasStarted = false;
		// The PlayerMovement singleton must exist during this Awake, and the position read here is
		// where Respawn puts the player.
		startLocation = MMSingleton<PlayerMovement>.Instance.transform.position;
	}

	public void RespawnTimer(float timerToRespawn) { 
		StartCoroutine(timerRespawn(timerToRespawn));
	}

	IEnumerator timerRespawn(float timerToRespawn) {
		yield return new WaitForSeconds(timerToRespawn);
		CorgiEngineEvent.Trigger(CorgiEngineEventTypes.RespawnStart);
	}

	public void Respawn() {
		MMSingleton<PlayerMovement>.Instance.transform.position = startLocation;
		// Clearing velocity stops the player from carrying its old motion into the respawn.
		MMSingleton<PlayerMovement>.Instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		MMSingleton<CameraMovement>.Instance.transform.position = MMSingleton<CameraMovement>.Instance.startLocation;
		MMSingleton<PlayerMovement>.Instance.playerSprite.SetActive(true);
		MMSingleton<PlayerMovement>.Instance.light2D.intensity = 1;
	}

	public void Death() {
		MMSingleton<PlayerMovement>.Instance.playerSprite.SetActive(false);
		MMSingleton<PlayerMovement>.Instance.light2D.intensity = 0;
		CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
	}

	void OnEnable()
	{
		this.MMEventStartListening<CorgiEngineEvent>();
	}

	void OnDisable()
	{
		this.MMEventStopListening<CorgiEngineEvent>();	
	}

	public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
	{
		switch (engineEvent.EventType)
		{
			case (CorgiEngineEventTypes.PlayerDeath):
				Death();
				break;
			case (CorgiEngineEventTypes.RespawnStart):
				Respawn();
				break;
		}
	}
}
