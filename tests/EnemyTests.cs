/*
 * Drives soldiers, turrets and the level-six roof on flat ground with a fresh Player. The tests
 * run simulated time and assert on navigation targets, animator flags and the player's health.
 * Soldier and Turret build fully wired enemies ten units ahead of the player, who stands at the
 * origin. Both shoot clones of one Bullet prefab carrying a Rigidbody and BulletScript, so damage
 * arrives only after a bullet has flown. Expected timings follow from the configured numbers:
 * bullet speed 19, damage 10, and one attack per second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : World
{
    Player player;

    public EnemyTests()
    {
        Ground();
        player = new Player();
    }

    static GameObject Bullet()
    {
        // The enemies fire clones of this prefab, which is why the turret test looks for
        // "Bullet(Clone)".
        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletScript>();
        return bullet;
    }

    // A soldier 10 ahead of the player, in its sight trigger.
    static EnemyController Soldier()
    {
        // Placed at z 10; the chase test finds its destination near the origin, where the player
        // stands.
        EnemyController soldier = Obj("Soldier", new Vector3(0, 0, 10)).AddComponent<EnemyController>();
        GameObject o = soldier.gameObject;
        o.AddComponent<EnemyHealth>().maxHP = 100;
        soldier.nav = o.AddComponent<NavMeshAgent>();
        soldier.anim = o.AddComponent<Animator>();
        // A 20-unit box, half extent 10, on the soldier itself; the tests fire Enter and Exit on
        // it to stand for the player coming into and out of sight.
        o.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
        soldier.gunTip = Obj("GunTip", new Vector3(0, 0.2f, 0), soldier.transform).transform;
        soldier.bullet = Bullet();
        soldier.gunSound = o.AddComponent<AudioSource>();
        // Wander targets lie 2 to 3 units away, checked with a little slack up to 3.1.
        soldier.minWanderRange = 2;
        soldier.maxWanderRange = 3;
        soldier.wanderCooldown = 10;
        // At 19 units a second, a bullet needs about half a second to cross nearly ten units. So
        // the first 10 damage lands between 0.46 s and 0.52 s, and the next one about a second
        // later with attackSpeed 1.
        soldier.bulletSpeed = 19;
        soldier.damage = 10;
        soldier.attackSpeed = 1;
        soldier.stopDistance = 2;
        soldier.chaseSpeed = 4;
        soldier.timesTrackedPerSecond = 5;
        return soldier;
    }

    // A turret 10 ahead, with two gun tips.
    static TurretLook Turret(GameObject player)
    {
        EnemyHealth turret = Add<EnemyHealth>("Turret");
        turret.transform.position = new Vector3(0, 0, 10);
        turret.maxHP = 100;
        TurretLook look = Obj("Weapon", new Vector3(0, 1, 0), turret.transform).AddComponent<TurretLook>();
        look.player = player;
        look.gunTips = new[] { Obj("TipA", new Vector3(-0.1f, 0, 0), look.transform).transform, Obj("TipB", new Vector3(0.1f, 0, 0), look.transform).transform };
        look.bullet = Bullet();
        look.deadLookLocation = Obj("DeadLook", new Vector3(0, -5, 10)).transform;
        look.gunSound = turret.gameObject.AddComponent<AudioSource>();
        look.deathSound = turret.gameObject.AddComponent<AudioSource>();
        look.turnSpeed = 1;
        look.bulletSpeed = 19;
        look.damage = 10;
        look.attackSpeed = 1;
        look.timesTrackedPerSecond = 5;
        return look;
    }

    [Fact]
    public void SoldierWandersThenIdles()
    {
        EnemyController soldier = Soldier();
        Frame();
        Vector3 spot = soldier.nav.destination;
        Assert.InRange(Vector3.Distance(spot, soldier.transform.position), 2, 3.1f);
        Assert.True(soldier.anim.GetBool("StartWalking") && !soldier.anim.GetBool("Idle"));
        // Wandering uses walking speed 1, not chaseSpeed.
        Assert.Equal(1, soldier.nav.speed);

        // Idle stays false for as long as the agent reports a non-zero velocity, even past 3 s,
        // and turns true the frame after it reaches zero.
        soldier.nav.velocity = new Vector3(-1, 0, -1);
        Run(3.1f);
        Assert.False(soldier.anim.GetBool("Idle"));
        soldier.nav.velocity = Vector3.zero;
        Frame();
        Assert.True(soldier.anim.GetBool("Idle"));
        // Standing on the wander target sets CloseToDest.
        soldier.transform.position = spot;
        Frame();
        Assert.True(soldier.anim.GetBool("CloseToDest"));
    }

    [Fact]
    public void SoldierChasesShootsAndGoesBackToWandering()
    {
        EnemyController soldier = Soldier();
        Frame();
        Enter(soldier, player.collider);
        Frame();
        Assert.Equal(4, soldier.nav.speed);
        Near(Vector3.zero, soldier.nav.destination);
        Run(0.46f);
        Assert.Equal(100, player.health.curHP);
        Run(0.06f);
        Assert.Equal(90, player.health.curHP);
        Run(1.1f);
        Assert.Equal(80, player.health.curHP);

        // The player is now 1.5 units to the soldier's side, inside stopDistance 2, so the soldier
        // stops and turns to face +x toward the player.
        player.root.transform.position = new Vector3(1.5f, 0, 10);
        Frame();
        Assert.Equal(0, soldier.nav.speed);
        Near(new Vector3(1, 0, 0), soldier.transform.forward);

        Exit(soldier, player.collider);
        // Multiplying the position sends the soldier to (0, 0, 500), far from the player; after
        // the 10 s wanderCooldown it walks at speed 1 again.
        soldier.transform.position *= 50;
        Run(10);
        Assert.Equal(1, soldier.nav.speed);
    }

    [Fact]
    public void SoldierDiesOnce()
    {
        EnemyController soldier = Soldier();
        EnemyHealth health = soldier.GetComponent<EnemyHealth>();
        Frame();
        // Damage equal to maxHP kills the soldier: Die is set and both the controller and its
        // agent are disabled.
        health.TakeDamage(100);
        Assert.True(health.dead && soldier.anim.GetBool("Die"));
        Assert.False(soldier.enabled || soldier.nav.enabled);
        // Clearing Die by hand and hitting again shows a dead enemy does not run its death a
        // second time.
        soldier.anim.SetBool("Die", false);
        health.TakeDamage(10);
        Assert.False(soldier.anim.GetBool("Die"));
        // The animator is off after about 2 s, and after about 10 s the object is destroyed, so
        // its implicit bool conversion turns false.
        Run(2.1f);
        Assert.False(soldier.anim.enabled);
        Run(8);
        Assert.False(soldier.gameObject);
    }

    [Fact]
    public void AShotWhoseRayMissesTheHipDealsNoDamageAndATurretWithNoControllerStillKillsItsWeapon()
    {
        EnemyController soldier = Soldier();
        TurretLook look = Turret(player.root);
        // A 3 by 3 by 0.2 cover box halfway between soldier and player: the soldier still fires,
        // as its gun sound shows, yet the player takes no damage.
        Box("Cover", new Vector3(0, 0, 5), new Vector3(3, 3, 0.2f));
        Frame();
        Enter(soldier, player.collider);
        Run(2.5f);
        Assert.True(soldier.gunSound.isPlaying);
        Assert.Equal(100, player.health.curHP);
        // The turret's health sits on the weapon's parent, which has no EnemyController, and
        // killing it still plays the TurretLook death sound.
        look.transform.parent.GetComponent<EnemyHealth>().TakeDamage(100);
        Assert.True(look.deathSound.isPlaying);
    }

    [Fact]
    public void TurretAimsAboveThePlayerFiresInTurnAndStopsWhenDead()
    {
        TurretLook look = Turret(player.root);
        // A spawn point in case the player dies during the long firing run below.
        player.health.curSpawnPoint = Obj("Spawn");
        List<float> tips = new List<float>();
        // Every frame, the x of any live bullet clone is recorded in tenths; seeing both -1 and 1
        // proves shots left both tips, at x -0.1 and 0.1.
        for (int i = 0; i < 650; i++)
        {
            Frame();
            GameObject bullet = GameObject.Find("Bullet(Clone)");
            if (bullet)
            {
                tips.Add(Mathf.Round(bullet.transform.position.x * 10));
            }
        }
        // The weapon ends aimed at (0, 0.75, 0), above the player's origin rather than at it.
        Near(Quaternion.LookRotation(new Vector3(0, 0.75f, 0) - look.transform.position) * Vector3.forward, look.transform.forward);
        Assert.Contains(-1, tips);
        Assert.Contains(1, tips);
        Assert.True(player.health.curHP < 100);

        // Once dead the turret stops firing, so the player regenerates back to 100 and the weapon
        // tips down toward deadLookLocation below it.
        look.transform.parent.GetComponent<EnemyHealth>().TakeDamage(100);
        Run(6);
        Assert.Equal(100, player.health.curHP);
        Assert.True(look.transform.forward.y < -0.1f);

        // A big turret starts facing +z and turns slowly toward a target at (10, 0, 0): barely
        // turned after one frame, almost facing it after 10 s.
        BigTurretLook big = Add<BigTurretLook>("BigTurret");
        big.target = Obj("Target", new Vector3(10, 0, 0)).transform;
        Frame();
        Assert.InRange(big.transform.forward.x, 0.01f, 0.1f);
        Run(10);
        Assert.True(big.transform.forward.x > 0.99f);
    }

    [Fact]
    public void RoofComesDownToHeightOnceAllFourTurretsAreDead()
    {
        LVL6Manager manager = Add<LVL6Manager>("Manager");
        manager.roof = Obj("Roof", new Vector3(0, 10, 0));
        manager.height = 5;
        manager.speed = 2;
        // Turrets 1 to 3 start dead and turret 0 alive, so the roof must wait for the last one.
        for (int i = 0; i < 4; i++)
        {
            manager.turrets[i] = Obj("Turret" + i);
            manager.turrets[i].AddComponent<EnemyHealth>().dead = i > 0;
        }
        Run(1);
        Near(10, manager.roof.transform.position.y);
        manager.turrets[0].GetComponent<EnemyHealth>().dead = true;
        // With all four dead the roof falls at speed 2, from 10 to 6 in 2 s, then stops at height
        // 5 instead of going further.
        Run(2);
        Near(6, manager.roof.transform.position.y, 0.05f);
        Run(3);
        Near(5, manager.roof.transform.position.y, 0.05f);
    }
}
