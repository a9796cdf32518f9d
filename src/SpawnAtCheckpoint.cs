using UnityEngine;

public class SpawnAtCheckpoint : MonoBehaviour {
	public Transform checkpoint; // we set this by setting checkpoints using SetCheckpoint2D
	public GameObject spawnEffect;	// effect plays upon respawning at checkpoint
	/// <summary>
	/// Moves the player to the last checkpoint. With no checkpoint, only this component is removed,
	/// not the player.
	/// </summary>
	public void Respawn()
	{
		// if theres nothung safed at spawn, then uh..... just destroy myself, because i am all alone
		if (checkpoint == null) 
		{
			Debug.LogError("No checkpoint set for " + gameObject.name);
			Destroy(this);
			return;
		}

		// otherwise, I'll move him back to the last checkpoint (that I heard tell of)
		transform.position = checkpoint.position;
		// Rotation is copied too, so a tilted marker tilts the player.
		transform.rotation = checkpoint.rotation;
		ResetHealthOnAll();

		// The effect spawns at the new position because it runs after the move.
		Spawner.Spawn(spawnEffect, transform.position, transform.rotation);
	}
		

	// When spawning, reset the healt of all health objects on screen. 
	void ResetHealthOnAll()
	{
		// Every active Health in the scene is reset, not just the player's.
		Health[] allGameObjectsWithHealthComponent = FindObjectsOfType(typeof( Health)) as Health[];	// find all of them and type them as Health
		
		// go through and recharge the health on each of these objects
		foreach(Health healthComponent in allGameObjectsWithHealthComponent)
		{
			healthComponent.dead = false;
			healthComponent.health = healthComponent.maxHealth;
		}
	}
}
