// The start: plays the engine's part.
using UnityEngine;

GameObject spiderObject = new GameObject("Spider");
Rigidbody2D body = spiderObject.AddComponent<Rigidbody2D>();
spiderObject.AddComponent<BoxCollider2D>();
Spider spider = spiderObject.AddComponent<Spider>();
GameObject smoke = new GameObject("Particle System");
smoke.AddComponent<ParticleSystem>();
smoke.SetActive(false);
smoke.transform.SetParent(spiderObject.transform);
GameObject player = new GameObject("Player");
player.AddComponent<Player>();
Light light = new GameObject("Flashlight").AddComponent<Light>();
light.gameObject.AddComponent<Flashlight>();
light.transform.SetParent(player.transform);

void Step(float seconds)
{
    Time.Advance(seconds);
    // Each printed line shows time, x velocity, x scale, whether the smoke is active, health,
    // light intensity and whether the spider still exists.
    System.Console.WriteLine($"{Time.time:0.0}s: {body.velocity.x} {spider.transform.localScale.x} {smoke.activeSelf} {spider.health} {light.intensity} {(bool)spiderObject}");
}

// Like the test helper, this gives the other object a collider and sends the collision to every
// component of the spider.
void Touch(GameObject other) => spiderObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other.AddComponent<BoxCollider2D>() });

spiderObject.SendMessage("Start");
Step(0.5f);
Touch(new GameObject("Wall"));
Step(0.1f);
spider.Hit();
// A zero step prints the state right after an event without moving the clock.
Step(0);
Step(1);
Touch(player);
Step(0);
Step(10.1f);
