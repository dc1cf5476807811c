/*
 * Unit tests for the Spider component, each built on a fresh spider with a body and a box collider
 * and started through SendMessage. Touch fakes a collision, and Walk advances 0.1 s and checks
 * that facing matches movement. The clock is static and never reset, so each wait counts from
 * wherever a test starts.
 */
using UnityEngine;
using Xunit;

public class SpiderTests
{
    Spider spider = new GameObject("Spider").AddComponent<Spider>();
    Rigidbody2D body;
    BoxCollider2D box;

    public SpiderTests()
    {
        body = spider.gameObject.AddComponent<Rigidbody2D>();
        box = spider.gameObject.AddComponent<BoxCollider2D>();
        spider.gameObject.SendMessage("Start");
    }

    void Touch(GameObject other) => spider.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other.AddComponent<BoxCollider2D>() });

    float Walk()
    {
        Time.Advance(0.1f);
        // A negative x velocity must go with a positive x scale, and a positive one with a
        // negative scale.
        Assert.Equal(body.velocity.x < 0, spider.transform.localScale.x > 0);
        return body.velocity.x;
    }

    [Fact]
    public void WalksLeftKeepingYVelocityAndScaleSize()
    {
        body.velocity = new Vector2(0, -5);
        spider.transform.localScale = new Vector3(-2, 1, 1);
        Walk();
        // The speed of 3 replaces only x, and a scale of -2 becomes 2, so only its sign changes.
        Assert.Equal(new Vector2(-3, -5), body.velocity);
        Assert.Equal(2, spider.transform.localScale.x);
    }

    [Fact]
    public void TurnsAtAWallAndOnChangeDirection()
    {
        Touch(new GameObject("Wall"));
        Assert.Equal(3, Walk());
        spider.ChangeDirection();
        Assert.Equal(-3, Walk());
    }

    [Fact]
    public void PlayerDimsFlashlightDownToZeroTurnsAndKills()
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<Player>();
        Light light = new GameObject("Flashlight").AddComponent<Light>();
        Flashlight flashlight = light.gameObject.AddComponent<Flashlight>();
        light.transform.SetParent(player.transform);
        Touch(player);
        // One touch takes one 0.25 step off the starting intensity of 1.
        Assert.Equal(0.75f, light.intensity);
        Assert.Equal(3, Walk());
        // Together with the 0.1 s walk, this is 9.9 s after the touch, when the spider still
        // exists; 0.1 s later it is gone.
        Time.Advance(9.8f);
        Assert.True(spider.gameObject);
        Time.Advance(0.1f);
        Assert.False(spider.gameObject);
        light.intensity = 0.1f;
        flashlight.ReduceIntensity();
        Assert.Equal(0, light.intensity);
    }

    [Fact]
    public void SmokesUntilASecondAfterTheLatestHitAndDiesAtZeroHealth()
    {
        spider.health = 2;
        ParticleSystem smoke = new GameObject("Particle System").AddComponent<ParticleSystem>();
        smoke.gameObject.SetActive(false);
        smoke.transform.SetParent(spider.transform);
        spider.Hit();
        Time.Advance(0.5f);
        Assert.True(box.enabled);
        // The second of two hits from a health of 2 disables the collider; smoke still shows 0.6 s
        // later but is off 1.1 s after.
        spider.Hit();
        Time.Advance(0.6f);
        Assert.True(smoke.gameObject.activeSelf && smoke.enableEmission && !box.enabled);
        Time.Advance(0.5f);
        Assert.False(smoke.gameObject.activeSelf || smoke.enableEmission);
    }

    [Fact]
    public void DiesOnAPlayerWithoutFlashlightAndIgnoresContacts()
    {
        BoxCollider2D second = spider.gameObject.AddComponent<BoxCollider2D>();
        Touch(new GameObject("Player").AddComponent<Player>().gameObject);
        Assert.False(box.enabled || second.enabled);
        Touch(new GameObject("Wall"));
        // The player touch turned the spider right, and the later wall touch does not turn it
        // back.
        Assert.Equal(3, Walk());
    }
}
