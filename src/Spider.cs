/*
 * Patrols a spider left or right by setting its Rigidbody2D velocity every 0.1 seconds from a
 * stored direction, and reverses that direction on every collision while alive. Touching a Player
 * lowers the intensity of the player's child Flashlight and kills the spider. Hit shows a smoke
 * child for one second and removes one health point. Death disables box colliders, sets a flag
 * that makes later collisions do nothing, and destroys the object ten seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spider : MonoBehaviour
{
    public enum Direction { LEFT, RIGHT };

    /// <summary>
    /// Never assigned before the first collision, so it starts as LEFT, the enum's first value.
    /// </summary>
    private Direction direction;

    /// <summary>
    /// Each Hit subtracts exactly 1, so the default 50 takes 50 hits to reach zero.
    /// </summary>
    public float health = 50f;
    public float maxHealth = 50f;

    private bool dead;

    /// <summary>
    /// Kept so a new hit can cancel the pending hide and restart the one-second smoke timer.
    /// </summary>
    private Coroutine disableSmokeCoroutine;

    private void Start()
    {
        StartCoroutine(Move());
    }

    private void Update()
    {
       
    }

    private IEnumerator Move()
    {
        while (true)
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                // Scale x is kept positive when moving left and negative when moving right, e.g. x
                // of -1 becomes 1 on a left turn; only x velocity is set, so vertical motion is
                // preserved.
                if (direction == Direction.LEFT)
                {
                    if (transform.localScale.x < 0)
                    {
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    }
                    rb.velocity = new Vector2(-3, rb.velocity.y);

                }
                else if (direction == Direction.RIGHT)
                {
                    if (transform.localScale.x > 0)
                    {
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    }
                    rb.velocity = new Vector2(3, rb.velocity.y);
                }


            }

            // Velocity is re-applied each tick, so a direction change takes effect within 0.1
            // seconds.
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Stops a dying spider from hurting the player again or turning during its ten seconds
        // before destruction.
        if(dead)
        {
            return;
        }

        Player player = collision.collider.GetComponent<Player>();
        if (player != null)
        {
            Flashlight flashlight = player.GetComponentInChildren<Flashlight>();
            if (flashlight != null)
            {
                flashlight.ReduceIntensity();
            }

            Die();
        }
        // Runs after the player check too, so every live collision flips the direction.
        if (direction == Direction.LEFT)
        {
            direction = Direction.RIGHT;
        }
        else
        {
            direction = Direction.LEFT;
        }

    }
    public void Hit()
    {
        EnableSmoke();
        
        health--;

        if(health <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        // Only BoxCollider2D components are disabled; other collider types stay active.
        Collider2D[] colliders = gameObject.GetComponents<BoxCollider2D>();
        foreach(Collider2D collider in colliders)
        {
            collider.enabled = false;
        }
        dead = true;
        Destroy(gameObject, 10);
    }   
    private void EnableSmoke()
    {
        Transform child = transform.Find("Particle System");

        if (child != null && child.gameObject != null)
        {
            // Enable the child game object
            child.gameObject.SetActive(true);

            child.GetComponent<ParticleSystem>().enableEmission = true;
        }

        // Stop the existing coroutine if it is running
        if (disableSmokeCoroutine != null)
        {
            StopCoroutine(disableSmokeCoroutine);
        }

        // Start a new coroutine for disabling smoke
        disableSmokeCoroutine = StartCoroutine(DisableSmoke());
    }

    private IEnumerator DisableSmoke()
    {
        yield return new WaitForSeconds(1f); // Change this value to adjust emission time

        // Looked up again after the wait rather than reusing the earlier reference.
        Transform child = transform.Find("Particle System");

        if (child != null && child.gameObject != null)
        {
            // Disable the particle system
            child.gameObject.SetActive(false);

            child.GetComponent<ParticleSystem>().enableEmission = false;
        }
    }

    public void ChangeDirection()
    {
        if(direction == Direction.LEFT)
        {
            direction = Direction.RIGHT;
        }
        else
        {
            direction = Direction.LEFT;
        }
    }
}
