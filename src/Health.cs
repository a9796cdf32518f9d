/*
 * Tracks hit points for one object. OnDamage subtracts damage, spawns hit and scorch effects and
 * marks the object dead at zero. OnAward adds a fixed amount capped at maxHealth. The Regenerate
 * coroutine starts only when OnDamage re-enables the component, and it stops once it or a death
 * disables the component again. Die deactivates the object, stores the death count in PlayerPrefs,
 * cuts the score on the scene object named Score, and chains ReturnToCheckpoint and LiveAgain
 * through delayed Invoke calls.
 */
using UnityEngine;
using System.Collections;
using Workshop;

public class Health : MonoBehaviour
{
    public bool invincible = false;
    public bool dead = false;
    public float maxHealth = 100.0f;
    public float health = 100.0f;
    public float regenerateSpeed = 0.0f;
    public float watchDeathTime = 2.0f;
    public float reSpawnDelay = 1.0f;
    public int awardAmount = 10;
    public GameObject damageEffectPrefab;
    public GameObject awardEffectPrefab;
    public GameObject powerUpEffectPrefab;
    public float damageEffectMultiplier = 1.0f;
    public bool damageEffectCentered = true;
    public GameObject m_dieEffect;
    public GameObject scorchMarkPrefab;

    float lastDamageTime;
    float colliderRadiusHeuristic = 1.0f;
    float damageEffectCenterYOffset;
    Transform _transform;

    Workshop.Score m_score;
    SpawnAtCheckpoint m_respawnScript;

    // added to see how many times player has died
    [HideInInspector]
    public int m_dieCount;

    void Awake()
    {
        _transform = transform;
        // Disabling here keeps OnEnable, and with it Regenerate, from starting until OnDamage sets
        // enabled back to true.
        enabled = false;

        if (damageEffectPrefab != null)
        {
            // The radius is half the length of the horizontal extents: extents x=2 and z=0 give a
            // magnitude of 2 and a radius of 1. It pushes off-center hit effects out toward the
            // collider's side.
            Vector2 center = new Vector2(GetComponent<Collider>().bounds.extents.x, GetComponent<Collider>().bounds.extents.z);
            colliderRadiusHeuristic = center.magnitude * 0.5f;
            damageEffectCenterYOffset = GetComponent<Collider>().bounds.extents.y;
        }

        GameObject scoreMgr = GameObject.Find("Score");
        if (scoreMgr)
        {
            m_score = scoreMgr.GetComponent<Workshop.Score>();
        }

        m_respawnScript = GetComponent<SpawnAtCheckpoint>();
    }

    void OnEnable()
    {
        StartCoroutine(Regenerate());
    }

    public void OnDamage(float amount, Vector3 fromDirection)
    {
        if (invincible || dead)
        {
            return;
        }

        // Zero or negative amounts are ignored, so OnDamage never heals.
        if (amount <= 0.0f)
        {
            return;
        }

        health -= amount;
        lastDamageTime = Time.time;
        // Enabling the component fires OnEnable, which starts Regenerate. If the component is
        // already enabled, the running loop simply continues with the new lastDamageTime.
        if (regenerateSpeed > 0.0f) 
        {
            enabled = true;
        }

        if (damageEffectPrefab)
        {
            GameObject hitEffect = Spawner.Spawn(damageEffectPrefab, _transform.position, _transform.rotation);
            hitEffect.transform.rotation = Quaternion.LookRotation(fromDirection, Vector3.up);

            if (!damageEffectCentered)
            {
                // Only the horizontal part of the hit direction is kept, so the effect sits at the
                // collider's half-height, pushed out along that direction. fromDirection is not
                // normalized here, so its length scales the push.
                Vector3 horizDir = new Vector3(fromDirection.x, 0, fromDirection.z);
                hitEffect.transform.position = _transform.position + Vector3.up * damageEffectCenterYOffset + colliderRadiusHeuristic * horizDir;
            }
        }
        // Health is clamped to zero and dead is set, so later OnDamage calls return early while
        // dead stays true. Disabling the component ends the Regenerate loop.
        if (health <= 0.0f)
        {
            health = 0.0f;
            dead = true;
            enabled = false;
            if (scorchMarkPrefab)
            {
                GameObject scorchMark = Spawner.Spawn(scorchMarkPrefab, _transform.position, _transform.rotation);
                // This is the point on the bounds nearest a spot 100 units below, which is the
                // bottom of the bounds. The 0.1 lift keeps the mark just above it.
                Vector3 cp = GetComponent<Collider>().ClosestPointOnBounds(_transform.position - Vector3.up * 100.0f);
                scorchMark.transform.position = cp + Vector3.up * 0.1f;
                scorchMark.transform.eulerAngles = new Vector3(scorchMark.transform.eulerAngles.x, Random.Range(0.0f, 90.0f), _transform.eulerAngles.z);
            }
        }
    }

    public void OnAward()
    {
        // Health 95 with an award of 10 and a max of 100 ends at 100. Unlike OnDamage, there is no
        // check on dead.
        health += awardAmount;
        if (health >= maxHealth)
        {
            health = maxHealth;
        }
        if (awardEffectPrefab)
        {
            Spawner.Spawn(awardEffectPrefab, _transform.position, _transform.rotation);
        }
    }

    void PowerUp()
    {
        if (powerUpEffectPrefab)
        {
            Spawner.Spawn(powerUpEffectPrefab, _transform.position, _transform.rotation);
        }
    }

    // called when player gets hit but stays alive
    IEnumerator Regenerate()
    {
        if (regenerateSpeed > 0.0f)
        {
            // Each pass waits one second. Once three seconds have passed since the last hit, it
            // adds regenerateSpeed, waits a frame, then caps at maxHealth and disables the
            // component, which ends the loop. A speed of 5 gives about 5 health per second.
            while (enabled == true)
            {
                if (Time.time > lastDamageTime + 3.0f)
                {
                    health += regenerateSpeed;
                    yield return 0;

                    if (health >= maxHealth)
                    {
                        health = maxHealth;
                        enabled = false;
                    }
                }
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    /// <summary>
    /// Deactivates the object first. It then schedules the respawn chain, removes any remaining
    /// health through OnDamage, and scales the score to 80 percent, rounded (47 becomes 38).
    /// </summary>
    public void Die()
    {
        SendMessage("EndHover");
        _transform.gameObject.SetActive(false);

        // keep track of how many times player dies
        m_dieCount++;
        PlayerPrefs.SetInt("Deaths", m_dieCount);

        // wait and then re-spawn at checkpoint
        Invoke("ReturnToCheckpoint", watchDeathTime);

        // Passing the full remaining health drives health to zero, so OnDamage sets dead and
        // spawns its effects. If health is already zero, OnDamage returns early.
        OnDamage(health, Vector3.zero);

        if (m_dieEffect)
        {
            Spawner.Spawn(m_dieEffect, _transform.position, Quaternion.identity);
        }

        // score degradation for dying
        if (m_score)
        {
            m_score.score = Mathf.RoundToInt(m_score.score * 0.8f);
        }
    }

    // Brings player back in original location.
    void ReturnToCheckpoint()
    {
        if (m_respawnScript)
        {
            // Without a SpawnAtCheckpoint component, the object stays where it died.
            _transform.position = m_respawnScript.checkpoint.position;
        }
        Invoke("LiveAgain", reSpawnDelay);
    }

    // give player it's health back and re-activate
    void LiveAgain()
    {
        _transform.gameObject.SetActive(true);
        // LiveAgain itself resets neither health nor dead. That is left to whatever handles the
        // Respawn message.
        _transform.SendMessage("Respawn");
    }
}
