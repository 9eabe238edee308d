/*
 * Checks the player's health, damage feedback, regeneration, death and respawn at checkpoints,
 * damage fields and the slope exit. Each test gets its own Player, advanced one frame in the
 * constructor so its scripts have started before any damage is dealt.
 */
using UnityEngine;
using Xunit;

public class HealthTests : World
{
    Player player;
    PlayerHealthScript health;

    public HealthTests()
    {
        player = new Player();
        health = player.health;
        Frame();
    }

    /// <summary>
    /// Places a checkpoint and makes the player touch it at once, so call order decides which
    /// checkpoint was touched last.
    /// </summary>
    void CheckPoint(string name, Vector3 at)
    {
        CheckPoint point = Add<CheckPoint>(name);
        point.transform.position = at;
        Enter(point, player.collider);
    }

    [Fact]
    public void DamageShowsOnTheVignetteAndRegenerates()
    {
        health.TakeDamage(30);
        Assert.Equal(70, health.curHP);
        Assert.True(health.damageSound.isPlaying);
        Frame();
        // After 30 damage the vignette smoothness is 0.2 on the next frame and 0.3 a second later;
        // health is back to 100 within about 5 s.
        Near(0.2f, player.vignette.smoothness.value);
        Run(1);
        Near(0.3f, player.vignette.smoothness.value);
        Run(4.1f);
        Assert.Equal(100, health.curHP);
        health.TakeDamage(30);
        // R restores full health at once.
        Press(KeyCode.R);
        Assert.Equal(100, health.curHP);
    }

    [Fact]
    public void DiesOnceThenRespawnsAtTheCheckPointTouchedLastWithNormalGravity()
    {
        CheckPoint("First", new Vector3(10, 0, 0));
        CheckPoint("Second", new Vector3(5, 0, 5));
        Press(KeyCode.E);
        player.body.velocity = new Vector3(1, 1, 1);
        health.TakeDamage(100);
        Assert.True(player.anim.GetBool("Dead") && player.anim.GetBool("Die"));
        Assert.False(player.script.enabled);
        Assert.True(player.look.dead);
        // Death zeroes the body's velocity and hands control away from the player script and look.
        Near(Vector3.zero, player.body.velocity);
        // Respawn happens between 3.9 s and 4.1 s after death, at the later checkpoint (5, 0, 5),
        // not the first one at (10, 0, 0).
        Run(3.9f);
        Assert.True(player.look.dead);
        Run(0.2f);
        Near(5, player.root.transform.position.x);
        Near(5, player.root.transform.position.z);
        Assert.Equal(100, health.curHP);
        Assert.True(player.script.enabled && !player.look.dead && !player.anim.GetBool("Dead"));
        Assert.False(player.script.flipped);
    }

    [Fact]
    public void AHitWhileDeadStartsNoSecondDeath()
    {
        health.TakeDamage(100);
        player.anim.SetBool("Die", false);
        health.TakeDamage(10);
        Assert.False(player.anim.GetBool("Die"));
    }

    [Fact]
    public void DamageFieldsHurtOncePerEntryOrEveryInterval()
    {
        DamageField once = Add<DamageField>("Spikes");
        once.damage = 10;
        Enter(once, player.hip);
        // A second entry hurts again, 100 minus 10 twice gives 80, because these fields hurt once
        // for each entry.
        Enter(once, player.hip);
        Assert.Equal(80, health.curHP);

        DamageField lava = Add<DamageField>("Lava");
        lava.damage = 10;
        lava.continualDamage = true;
        lava.damageInterval = 0.5f;
        // A continual field hits on the first frame, 80 to 70, and again every 0.5 s while the hip
        // stays inside; after Exit the health stays at 60.
        Enter(lava, player.hip);
        Frame();
        Assert.Equal(70, health.curHP);
        Run(0.5f);
        Assert.Equal(60, health.curHP);
        Exit(lava, player.hip);
        Run(1);
        Assert.Equal(60, health.curHP);
    }

    [Fact]
    public void LeavingASlopeClearsTheVerticalSpeed()
    {
        SlopPullDown slope = Add<SlopPullDown>("Slope");
        player.body.velocity = new Vector3(2, 5, 1);
        // Touch with false ends the contact, which zeroes only the vertical speed and keeps x and
        // z.
        Touch(slope, player.hip, false);
        Near(new Vector3(2, 0, 1), player.body.velocity);
    }
}
