/*
 * Checks the enemy scripts and world pieces by building small scenes and running frames: enemies
 * are driven either as components or as animator states set on an Animator, and their bools,
 * positions and effects on a shared CharacterStats asset are read back. Target gives a player
 * capsule that gravity does not move, so distances are measured to a fixed point at the origin
 * unless a test turns gravity on. Death-zone tests register a scene 0 whose Respawn-tagged object
 * shows a reload. Platform and light tests time moves and switching in 60-frame seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectAsteroid.Tests
{
    /// <summary>The enemies and the world.</summary>
    public class WorldTests : SceneTest
    {
        /// <summary>
        /// Starting at 100, each 25-point hit shows as 75.
        /// </summary>
        readonly CharacterStats stats = Asset<CharacterStats>(("health", 100));

        /// <summary>A Player-tagged capsule with a Rigidbody, held in place at the origin.</summary>
        static GameObject Target()
        {
            var player = new GameObject("Player") { tag = "Player" };
            Add<CapsuleCollider>(player, ("center", new Vector3(0, 1, 0)));
            // With no gravity and no floor the target stays put, its capsule spanning heights 0 to
            // 2 at the origin.
            Add<Rigidbody>(player, ("useGravity", false));
            return player;
        }

        static Animator Enemy(string name, Vector3 position, StateMachineBehaviour state)
        {
            var enemy = new GameObject(name);
            enemy.transform.position = position;
            var animator = Add<Animator>(enemy);
            animator.SetState(state);
            return animator;
        }

        [Fact]
        public void TheDroneClosesOnThePlayerAndHitsItOnce()
        {
            // The drone covers 15 units in the first second, z 20 to 5, facing -z towards the
            // player; by the end of the second it has hit once for 25 and been removed.
            var drone = Box("Drone", new Vector3(0, 0, 20), new Vector3(1, 1, 1), isTrigger: true);
            Add<ProtoEnemy>(drone, ("target", Target()), ("CharacterStats", stats));
            Run(60);
            Assert.Equal(5, drone.transform.position.z, 0.01f);
            Assert.Equal(-1, drone.transform.forward.z, 0.001f);

            Run(60);
            Assert.Equal(75, stats.Health);
            Assert.Empty(Object.FindObjectsOfType<ProtoEnemy>());
        }

        [Fact]
        public void TheDroneStaysPutBeyond25UnitsAndIsRemovedAtZeroHealth()
        {
            // At 26 units the drone is beyond the 25-unit range and does not move.
            var drone = Box("Drone", new Vector3(0, 0, 26), new Vector3(1, 1, 1), isTrigger: true);
            var proto = Add<ProtoEnemy>(drone, ("target", Target()), ("CharacterStats", stats));
            Run(30);
            Assert.Equal(26, drone.transform.position.z);

            // Setting health to 0 by hand is enough to remove it on the next frame.
            proto.health = 0;
            Run(1);
            Assert.Empty(Object.FindObjectsOfType<ProtoEnemy>());
        }

        [Fact]
        public void TheSkeletonNoticesChasesAndItsHitBoxStrikesAfterTheAttackRate()
        {
            Target();
            // At 8 units, within targetDistance 10, the idle state sets TargetNear and turns the
            // skeleton to face the target along -z.
            var skeleton = Enemy("Skeleton", new Vector3(0, 0, 8), Asset<EnemyIdleState>(("targetDistance", 10f)));
            // A disabled trigger capsule that the attack state switches on as the hit box.
            var hitBox = Add<CapsuleCollider>(skeleton.gameObject, ("center", new Vector3(0, 1, 0)), ("radius", 1f), ("isTrigger", true), ("enabled", false));
            Add<EnemyCheckCollisions>(skeleton.gameObject, ("characterStats", stats));
            Run(1);
            Assert.True(skeleton.GetBool("TargetNear"));
            Assert.Equal(-1, skeleton.transform.forward.z, 0.001f);

            // Chasing at 4 per second for 60 frames moves z from 8 to 4, still outside
            // attackRangeMax 1.5; 40 more frames bring it to about 1.33, inside the 0.5 to 1.5
            // band, and Attack is set.
            skeleton.SetState(Asset<EnemyIdleChase>(("enemyMoveSpeed", 4f), ("targetDetectRange", 10f), ("attackRangeMin", 0.5f), ("attackRangeMax", 1.5f)));
            Run(60);
            Assert.Equal(4, skeleton.transform.position.z, 0.1f);
            Assert.False(skeleton.GetBool("Attack"));
            Run(40);
            Assert.True(skeleton.GetBool("Attack"));

            // attackRate 0.5 s is 30 frames: at 25 the hit box is still off with no damage, and at
            // 35 it is on and has struck for 25.
            skeleton.SetState(Asset<EnemyAttackActionState>(("attackRate", 0.5f)));
            Run(25);
            Assert.False(hitBox.enabled);
            Assert.Equal(100, stats.Health);
            Run(10);
            Assert.True(hitBox.enabled);
            Assert.Equal(75, stats.Health);

            // Leaving the attack state turns the hit box off at once, with no frame run.
            skeleton.SetState(Asset<EnemyTargetDetect>());
            Assert.False(hitBox.enabled);
        }

        [Fact]
        public void TheChaseDropsTargetNearOutOfRangeAndIdleAttacksInItsBand()
        {
            Target();
            // The chaser at 12 is beyond targetDetectRange 10, so its hand-set TargetNear is
            // cleared; the idler at 5 is beyond targetDistance 3 but inside its 4 to 6 attack
            // band, so it attacks without TargetNear.
            var chaser = Enemy("Chaser", new Vector3(0, 0, 12), Asset<EnemyIdleChase>(("enemyMoveSpeed", 1f), ("targetDetectRange", 10f)));
            chaser.SetBool("TargetNear", true);
            var idler = Enemy("Idler", new Vector3(5, 0, 0), Asset<EnemyIdleState>(("targetDistance", 3f), ("attackRangeMin", 4f), ("attackRangeMax", 6f)));
            Run(1);
            Assert.False(chaser.GetBool("TargetNear"));
            Assert.False(idler.GetBool("TargetNear"));
            Assert.True(idler.GetBool("Attack"));
        }

        [Fact]
        public void RecoverAndBossAttackKeepAttackOnlyInsideTheirBands()
        {
            Target();
            // Recover keeps Attack for the enemy at 0.5, inside 0.1 to 1, and clears it for the
            // one at 3.
            var near = Enemy("Near", new Vector3(0, 0, 0.5f), Asset<EnemyAttackRecoverState>(("attackRangeMin", 0.1f), ("attackRangeMax", 1f)));
            var far = Enemy("Far", new Vector3(0, 0, 3), Asset<EnemyAttackRecoverState>(("attackRangeMin", 0.1f), ("attackRangeMax", 1f)));
            far.SetBool("Attack", true);
            Run(1);
            Assert.True(near.GetBool("Attack"));
            Assert.False(far.GetBool("Attack"));

            // The boss attack states get no fields; the results show 0.5 inside their band and 3
            // outside it. Both states are cleared before the asserts, so the bools are checked
            // after the states have been left.
            near.SetState(Asset<EnemySkeletonBossAttackState>());
            far.SetState(Asset<EnemySkeletonBossAttackState>());
            near.SetBool("Attack", false);
            far.SetBool("Attack", true);
            Run(1);
            near.SetState(null);
            far.SetState(null);
            Assert.True(near.GetBool("Attack"));
            Assert.False(far.GetBool("Attack"));
        }

        [Fact]
        public void TheArcherAimsOnTheFlatAndShootsOneArrowThatHitsThePlayer()
        {
            Target();
            var shootFlag = Asset<EnemyActionsData>();
            var arrow = GameObject.CreatePrefab("Arrow");
            Add<Rigidbody>(arrow, ("useGravity", false));
            Add<BoxCollider>(arrow, ("size", new Vector3(0.2f, 0.2f, 0.2f)), ("isTrigger", true));
            Add<EnemyArcherProjectile>(arrow);
            // The archer stands 6 along x and 3 up; a forward of exactly -1 on x shows it turns
            // only about the vertical axis. The aim state alone fires nothing.
            var archer = Enemy("Archer", new Vector3(6, 3, 0), Asset<EnemyStateAim>(("enemyActionsData", shootFlag)));
            Add<EnemyWeaponRanged>(archer.gameObject, ("enemyActionsData", shootFlag), ("projectile", arrow));
            Run(1);
            Assert.Equal(-1, archer.transform.forward.x, 0.001f);
            Assert.Empty(Object.FindObjectsOfType<EnemyArcherProjectile>());

            // Console.Error is redirected so the hit message can be checked, and restored in
            // finally so later tests write to the real stream.
            var log = new StringWriter();
            TextWriter console = Console.Error;
            Console.SetError(log);
            try
            {
                archer.SetState(Asset<EnemyTargetDetect>());
                var arrows = new HashSet<EnemyArcherProjectile>();
                // One arrow across all 70 frames, counted even after it is destroyed, and none
                // left at the end.
                Assert.Equal(1, RunCounting(50, arrows));
                Assert.Contains("Player hit", log.ToString());
                Assert.Equal(1, RunCounting(20, arrows));
                Assert.Empty(Object.FindObjectsOfType<EnemyArcherProjectile>());
            }
            finally
            {
                Console.SetError(console);
            }
        }

        [Fact]
        public void ThePlayerFallingOntoTheDeathZoneIsRemovedAndSceneZeroReloads()
        {
            SceneManager.Register(0, () => new GameObject("Reloaded") { tag = "Respawn" });
            // The zone's top is at 0.5; the capsule bottom starts at 3 and falls the 2.5 units in
            // about 0.71 s, some 43 frames, inside the 60 run.
            Add<DeathZone>(Box("DeathZone", Vector3.zero, new Vector3(10, 1, 10)));
            var player = Target();
            player.GetComponent<Rigidbody>().useGravity = true;
            player.transform.position = new Vector3(0, 3, 0);
            Run(60);
            Assert.Null(GameObject.FindGameObjectWithTag("Player"));
            Assert.NotNull(GameObject.FindGameObjectWithTag("Respawn"));
        }

        [Fact]
        public void TheDeathZoneRemovesAnEnemyAndLeavesAnythingElse()
        {
            SceneManager.Register(0, () => new GameObject("Reloaded") { tag = "Respawn" });
            Add<DeathZone>(Box("DeathZone", Vector3.zero, new Vector3(10, 1, 10)));
            // Both the enemy and the untagged crate fall onto the zone; only the enemy is removed,
            // one Rigidbody is left, and with no player no reload happens.
            var enemy = Box("Enemy", new Vector3(-2, 3, 0), new Vector3(1, 1, 1));
            enemy.tag = "Enemy";
            Add<Rigidbody>(enemy);
            var crate = Box("Crate", new Vector3(2, 3, 0), new Vector3(1, 1, 1));
            Add<Rigidbody>(crate);
            Run(60);
            Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
            Assert.Single(Object.FindObjectsOfType<Rigidbody>());
            Assert.Null(GameObject.FindGameObjectWithTag("Respawn"));
        }

        static (Transform horizontal, Transform vertical) MovingPlatforms()
        {
            var horizontal = new GameObject("Horizontal");
            // Both move at 2 per second up to 3 units from where they start.
            Add<PlatformHorizontal>(horizontal, ("platformSpeed", 2f), ("platformHorizontalDistance", 3f));
            var vertical = new GameObject("Vertical");
            Add<PlatformVerticalMovement>(vertical, ("platformSpeed", 2f), ("platformVerticalDistance", 3f));
            return (horizontal.transform, vertical.transform);
        }

        [Fact]
        public void PlatformsSetOffLeftAndDownAndTurnAtTheirSpeeds()
        {
            var (horizontal, vertical) = MovingPlatforms();
            var flip = new GameObject("Flip");
            Add<PlatformFlip>(flip, ("platformRotateSpeed", 45f));
            var rotato = new GameObject("Rotato");
            Add<Rotato>(rotato);
            Run(60);
            // After a second both have moved 2 the negative way; Flip turns 45 degrees, so up.x is
            // -sin 45° ≈ -0.707, and Rotato, with no fields set, reaches -0.5, -sin 30°.
            Assert.Equal(-2, horizontal.position.x, 0.01f);
            Assert.Equal(-2, vertical.position.y, 0.01f);
            Assert.Equal(-0.707f, flip.transform.up.x, 0.001f);
            Assert.Equal(-0.5f, rotato.transform.up.x, 0.001f);
        }

        [Fact]
        public void PlatformsTurnBackAtTheirBounds()
        {
            var (horizontal, vertical) = MovingPlatforms();
            // 150 frames is 2.5 s: 1.5 s to reach -3, then 1 s back to -1. 120 more frames, 2 s at
            // 2 per second, take x from -1 to 3, where it turns again, and 30 more bring it back
            // to 2.
            Run(150);
            Assert.Equal(-1, horizontal.position.x, 0.1f);
            Assert.Equal(-1, vertical.position.y, 0.1f);
            Run(120);
            Assert.Equal(3, horizontal.position.x, 0.1f);
            Run(30);
            Assert.Equal(2, horizontal.position.x, 0.2f);
        }

        [Fact]
        public void TheLightIsOnForFiveSecondsThenOffForFive()
        {
            var lamp = new GameObject("Lamp");
            var light = Add<Light>(lamp);
            Add<LightController>(lamp);
            // At 290 frames, 4.83 s, the light is still on and at 310, 5.17 s, off; at 590, 9.83
            // s, it is still off and at 610, 10.17 s, on again.
            Run(290);
            Assert.True(light.enabled);
            Run(20);
            Assert.False(light.enabled);
            Run(280);
            Assert.False(light.enabled);
            Run(20);
            Assert.True(light.enabled);
        }
    }
}
