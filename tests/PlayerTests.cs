/*
 * Drives the player's scripts frame by frame and checks what they leave behind: input flags
 * written into the shared CharacterActionsData asset, camera and player turning, ground and
 * ceiling sensing, health and scene reload, and the moves and bools each animator state produces.
 * Player builds a floor whose top is at height 0 and a capsule player standing on it, with the
 * Animator on a child, so state tests read bools from that child. The three assets are field
 * initialisers, so xUnit makes fresh ones for each test, but Engine.Reset does not touch them, and
 * a test that resets part-way keeps whatever values it set. Frame counts convert to seconds at 60
 * frames each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ProjectAsteroid.Tests
{
    /// <summary>The player.</summary>
    public class PlayerTests : SceneTest
    {
        /// <summary>
        /// The expected numbers in the tests below come from these values: moveSpeed 5 gives 5
        /// units in a 60-frame second, jumpForce 6 is the first rise speed, jumpAirControl 6 is 0.1
        /// per frame, and the two camera clamps are the pitch limits.
        /// </summary>
        readonly CharacterActionsData actions = Asset<CharacterActionsData>(("groundDistance", 0.3f), ("ceilingDistance", 0.5f),
            ("cameraYAxisPositiveClamp", 60f), ("cameraYAxisNegativeClamp", -30f), ("playerSpeedRotation", 10f), ("rotationSpeed", 1f),
            ("moveSpeed", 5f), ("jumpForce", 6f), ("lowJumpMultiplier", 2f), ("jumpAirControl", 6f), ("currentJumps", 2), ("maxJumps", 2));
        /// <summary>
        /// slideForce 20 over sliderActionTimer 0.5 s is the push of about 10 the slide test
        /// expects; currentNumPlatform starts at 0 so a refill to maxNumPlatform 2 can be seen.
        /// </summary>
        readonly CharacterAbilities abilities = Asset<CharacterAbilities>(("slideUnlocked", true), ("sliderActionTimer", 0.5f),
            ("slideForce", 20f), ("maxNumPlatform", 2), ("currentNumPlatform", 0));
        /// <summary>
        /// The player does not start with this 40: the health test expects 100 after the first
        /// frame.
        /// </summary>
        readonly CharacterStats stats = Asset<CharacterStats>(("health", 40));
        GameObject floor;
        Animator animator;

        /// <summary>A Ground-tagged floor and the player standing on it as the game joins it, with an animator in the given state.</summary>
        GameObject Player(StateMachineBehaviour state = null)
        {
            // Centred 0.5 below the origin with height 1, the floor's top is at height 0, and it
            // spans -10 to 10 on x and z.
            floor = Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
            floor.tag = "Ground";
            floor.layer = GroundLayer;
            var player = new GameObject("Player") { tag = "Player" };
            // With the default height 2 and a center of 1, the capsule spans heights 0 to 2, so
            // its bottom rests on the floor top.
            Add<CapsuleCollider>(player, ("center", new Vector3(0, 1, 0)));
            Add<Rigidbody>(player);
            Add<CharacterController>(player, ("characterAbilities", abilities), ("characterStats", stats));
            Add<KeyboardInput>(player, ("actionsData", actions));
            // The Animator sits on this child, not on the player object; tests reach it through
            // the animator field.
            var model = new GameObject("Model");
            model.transform.parent = player.transform;
            animator = Add<Animator>(model);
            if (state != null) animator.SetState(state);
            return player;
        }

        /// <summary>
        /// With no fields given, the state gets only characterActions; passing any fields replaces
        /// that default, so callers that need characterActions must list it themselves.
        /// </summary>
        T State<T>(params (string field, object value)[] fields) where T : StateMachineBehaviour =>
            Asset<T>(fields.Length > 0 ? fields : new (string, object)[] { ("characterActions", actions) });

        [Fact]
        public void StartingTheLevelBringsInThePlayerAtTheManagerAndResetsFire()
        {
            // The prefab is not in the scene, as the Null check below shows; the player appears
            // only once a frame has run.
            var prefab = GameObject.CreatePrefab("Player");
            prefab.tag = "Player";
            var manager = new GameObject("GameManager");
            manager.transform.position = new Vector3(3, 0, 2);
            Add<GameManager>(manager, ("player", prefab), ("CharacterActionsData", actions));
            // Set beforehand so that its reset to false by the first frame is visible.
            actions.FireEnergy = true;
            Assert.Null(GameObject.FindGameObjectWithTag("Player"));

            Run(1);
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            // The clone takes the prefab name with "(Clone)" added and the manager's x and z; y is
            // not checked.
            Assert.Equal("Player(Clone)", player.name);
            Assert.Equal(3, player.transform.position.x, 0.001f);
            Assert.Equal(2, player.transform.position.z, 0.001f);
            Assert.False(actions.FireEnergy);
        }

        [Fact]
        public void KeyboardInputHoldsMovesAndGivesJumpForTheFrameSpaceGoesDown()
        {
            Add<KeyboardInput>(new GameObject("Input"), ("actionsData", actions));

            // W and Space stay held for both frames: Jump is true only on the first, the frame
            // Space went down, while MoveForward stays true on both.
            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.Space, true);
            Run(1);
            Assert.True(actions.MoveForward);
            Assert.True(actions.Jump);

            Run(1);
            Assert.True(actions.MoveForward);
            Assert.False(actions.Jump);
        }

        [Fact]
        public void KeyboardInputCancelsOppositeKeysAndHoldsFireFromPressToRelease()
        {
            Add<KeyboardInput>(new GameObject("Input"), ("actionsData", actions));
            // All four movement keys held together cancel in pairs, so no move flag is set.
            foreach (KeyCode key in new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D }) Input.SetKey(key, true);
            Input.SetButton("Fire1", true);
            Run(1);
            Assert.False(actions.MoveForward || actions.MoveBack || actions.MoveLeft || actions.MoveRight);
            Assert.True(actions.FireEnergy);

            // Fire1 keeps FireEnergy true while held and clears it on the frame after release.
            Run(1);
            Assert.True(actions.FireEnergy);
            Input.SetButton("Fire1", false);
            Run(1);
            Assert.False(actions.FireEnergy);
        }

        [Fact]
        public void LookingAroundTurnsThePivotAndThePlayerOnlyWhileMoving()
        {
            var player = new GameObject("Player");
            var pivot = new GameObject("Pivot");
            Add<CharacterCameraController>(new GameObject("Camera"), ("characterActions", actions), ("target", pivot.transform), ("player", player.transform));
            // 9 per frame for 10 frames turns the pivot 90 degrees, swinging its forward from +z
            // to +x; the player, not moving, keeps facing +z.
            Input.SetAxis("Mouse X", 9);
            Run(10);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);
            Assert.Equal(1, pivot.transform.forward.x, 0.001f);
            Assert.Equal(1, player.transform.forward.z, 0.001f);

            // Once moving, the player turns towards the pivot's facing but is only part-way round
            // after 10 frames, hence the range short of 1.
            actions.MoveForward = true;
            Input.SetAxis("Mouse X", 0);
            Run(10);
            Assert.InRange(player.transform.forward.x, 0.5f, 0.99f);
        }

        [Fact]
        public void LookingUpAndDownIsClampedToTheAssetsPitchLimits()
        {
            var pivot = new GameObject("Pivot");
            Add<CharacterCameraController>(new GameObject("Camera"), ("characterActions", actions), ("target", pivot.transform), ("player", new GameObject("Player").transform));
            // The axis is held long enough to reach each limit: -0.866 is -sin 60°, matching the
            // clamp of 60, and 0.5 is sin 30°, matching the clamp of -30.
            Input.SetAxis("Mouse Y", -10);
            Run(20);
            Assert.Equal(-0.866f, pivot.transform.forward.y, 0.001f);

            // Twice as many frames, since the pivot first has to swing back through the 60 degrees
            // on the other side.
            Input.SetAxis("Mouse Y", 10);
            Run(40);
            Assert.Equal(0.5f, pivot.transform.forward.y, 0.001f);
        }

        [Fact]
        public void SensingLaysEdgeSpheresAndFindsGroundAndCeiling()
        {
            var player = Player();
            // The ground mask holds only bit 8, the GroundLayer the floor was put on.
            var rayCast = Add<CharacterRayCast>(player, ("raycastEdgeSphere", GameObject.CreatePrefab("EdgeSphere")),
                ("layerMaskGround", (LayerMask)(1 << GroundLayer)), ("characterActions", actions));
            Run(1);
            // One frame lays 16 spheres below and 8 above; these counts pin the sensor layout.
            Assert.Equal(16, rayCast.bottomSpheres.Count);
            Assert.Equal(8, rayCast.topSpheres.Count);
            Assert.True(actions.IsGrounded);
            Assert.False(actions.IsCeiling);

            // The ceiling box spans heights 2.05 to 2.55, just above the capsule top at 2 and
            // within ceilingDistance 0.5.
            Box("Ceiling", new Vector3(0, 2.3f, 0), new Vector3(4, 0.5f, 4)).layer = GroundLayer;
            Run(1);
            Assert.True(actions.IsCeiling);
        }

        [Fact]
        public void SensingIgnoresCollidersOutsideTheGroundLayer()
        {
            var player = Player();
            // Layer 0 is outside the mask, so the player is not grounded even while standing on
            // the floor.
            floor.layer = 0;
            Add<CharacterRayCast>(player, ("raycastEdgeSphere", GameObject.CreatePrefab("EdgeSphere")),
                ("layerMaskGround", (LayerMask)(1 << GroundLayer)), ("characterActions", actions));
            Run(1);
            Assert.False(actions.IsGrounded);
        }

        [Fact]
        public void HealthStartsAt100AndReachingZeroReloadsSceneZero()
        {
            // Scene 0 builds a Respawn-tagged object, so finding one shows a reload happened.
            SceneManager.Register(0, () => new GameObject("Reloaded") { tag = "Respawn" });
            Player();
            Run(1);
            Assert.Equal(100, stats.Health);

            // 30 damage from 100 leaves 70 and no reload; the next 70 reaches 0, which removes the
            // player and reloads scene 0.
            stats.DealDamage(30);
            Run(1);
            Assert.Equal(70, stats.Health);
            Assert.Null(GameObject.FindGameObjectWithTag("Respawn"));

            stats.DealDamage(70);
            Run(1);
            Assert.Null(GameObject.FindGameObjectWithTag("Player"));
            Assert.NotNull(GameObject.FindGameObjectWithTag("Respawn"));
        }

        [Fact]
        public void TouchingGroundRefillsChargesAndAMovingPlatformCarriesThePlayer()
        {
            var player = Player();
            Run(1);
            // One frame on the Ground-tagged floor refills platform charges from 0 to
            // maxNumPlatform 2.
            Assert.Equal(2, abilities.CurrentNumPlatform);

            // The platform spans x 13 to 17, past the floor's edge at 10, with its top at 0; the
            // player starts 1 above it, and falling 1 unit under gravity takes about 0.45 s, some
            // 27 frames, well within the 40 run.
            var platform = Box("MovingPlatform", new Vector3(15, -0.5f, 0), new Vector3(4, 1, 4));
            player.transform.position = new Vector3(15, 1, 0);
            Run(40);
            Assert.Same(platform.transform, player.transform.parent);
            // Moving the platform 1 on x carries the parented player from 15 to 16 within one
            // frame.
            platform.transform.position += new Vector3(1, 0, 0);
            Run(1);
            Assert.Equal(16, player.transform.position.x, 0.001f);

            // An upward speed of 5 lifts the player off the platform within 5 frames, and the
            // parent is cleared.
            player.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 0);
            Run(5);
            Assert.Null(player.transform.parent);
        }

        [Fact]
        public void WalkingMovesMoveSpeedPerSecondAlongTheFacing()
        {
            var player = Player(State<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities)));
            // A yaw of 90 degrees turns the facing to +x, so one second at moveSpeed 5 ends at x 5
            // with z unchanged.
            player.transform.rotation = Quaternion.Euler(0, 90, 0);
            Input.SetKey(KeyCode.W, true);
            Run(60);
            Assert.Equal(5, player.transform.position.x, 0.01f);
            Assert.Equal(0, player.transform.position.z, 0.01f);
            Assert.True(animator.GetBool("MoveForward"));
        }

        [Fact]
        public void WalkingDiagonallyKeepsTheForwardBoolAndNoGroundClearsGrounded()
        {
            var player = Player(State<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities)));
            animator.SetBool("Grounded", true);
            // W and A together move along the diagonal between +z and -x at moveSpeed: 5 / √2 ≈
            // 3.536 on each axis after a second. Only MoveForward is expected for the diagonal,
            // and Grounded, set true beforehand, is cleared since IsGrounded is never set in this
            // test.
            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.A, true);
            Run(60);
            Assert.Equal(-3.536f, player.transform.position.x, 0.01f);
            Assert.Equal(3.536f, player.transform.position.z, 0.01f);
            Assert.True(animator.GetBool("MoveForward"));
            Assert.False(animator.GetBool("MoveLeft"));
            Assert.False(animator.GetBool("Grounded"));
        }

        [Fact]
        public void WalkingStartsJumpSlideAndDodgeAndThePrepStateStartsAJump()
        {
            Player(State<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities)));
            // IsGrounded is set by hand because no sensing script is added; with it, Space, C and
            // LeftShift on one frame set Jumping, Crouching and Dodge together.
            actions.IsGrounded = true;
            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.Space, true);
            Input.SetKey(KeyCode.C, true);
            Input.SetKey(KeyCode.LeftShift, true);
            Run(1);
            Assert.True(animator.GetBool("Jumping"));
            Assert.True(animator.GetBool("Grounded"));
            Assert.True(animator.GetBool("Crouching"));
            Assert.True(animator.GetBool("Dodge"));

            // Engine.Reset clears the scene but not the assets, so the second player reuses
            // actions as the first part left it.
            Engine.Reset();
            Player(State<CharacterStateJumpPrep>());
            actions.IsGrounded = true;
            Input.SetKey(KeyCode.Space, true);
            Run(1);
            Assert.True(animator.GetBool("Jumping"));
        }

        [Fact]
        public void NoJumpOffTheGroundAndNoSlideWhileSlideIsLocked()
        {
            // SlideUnlocked false keeps C from setting Crouching, and IsGrounded false below keeps
            // Space from setting Jumping.
            abilities.SlideUnlocked = false;
            Player(State<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities)));
            actions.IsGrounded = false;
            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.Space, true);
            Input.SetKey(KeyCode.C, true);
            Run(1);
            Assert.False(animator.GetBool("Jumping"));
            Assert.False(animator.GetBool("Crouching"));

            Engine.Reset();
            // IsGrounded is still false from the first part, since the asset survives
            // Engine.Reset, so the prep state starts no jump.
            Player(State<CharacterStateJumpPrep>());
            Input.SetKey(KeyCode.Space, true);
            Run(1);
            Assert.False(animator.GetBool("Jumping"));
        }

        [Fact]
        public void JumpingLiftsTheCapsuleUsesAJumpAndSteersInTheAir()
        {
            var player = Player(State<CharacterStateJump>());
            // Set beforehand so that its clearing on the jump can be seen.
            animator.SetBool("MoveForward", true);
            Input.SetButton("Jump", true);
            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.C, true);
            Run(1);
            var body = player.GetComponent<Rigidbody>();
            // The capsule centre rises from 1 to 1.2, and the jump uses one of the two jumps.
            Assert.Equal(1.2f, player.GetComponent<CapsuleCollider>().center.y, 0.001f);
            // One frame in, the rise speed is jumpForce 6 less one frame of gravity, 9.81 / 60.
            Assert.Equal(6 - 9.81f * Frame, body.velocity.y, 0.001f);
            Assert.Equal(1, actions.CurrentJumps);
            Assert.False(animator.GetBool("MoveForward"));
            Assert.True(animator.GetBool("Crouching"));
            // Holding W in the air adds jumpAirControl 6 per second: 0.1 after one frame, and a
            // further step of two frames' length brings it to 0.3.
            Assert.InRange(body.velocity.z, 0.09f, 0.11f);
            Assert.False(animator.GetBool("Falling"));
            Engine.Step(2 * Frame);
            Assert.Equal(0.3f, body.velocity.z, 0.001f);

            // Rising at 6 against 9.81 ends after about 0.61 s, some 37 frames, so 40 more frames
            // reach the fall.
            Run(40);
            Assert.True(animator.GetBool("Falling"));
        }

        [Fact]
        public void LettingGoOfJumpWhileRisingFallsFasterOnTheFirstJumpOnly()
        {
            // Each run rebuilds the scene and sets CurrentJumps first, since actions outlives
            // Engine.Reset.
            float RiseAfter10Frames(bool jumpHeld, int jumpsBefore)
            {
                Engine.Reset();
                actions.CurrentJumps = jumpsBefore;
                var player = Player(State<CharacterStateJump>());
                Input.SetButton("Jump", jumpHeld);
                Run(10);
                return player.GetComponent<Rigidbody>().velocity.y;
            }

            float held = RiseAfter10Frames(true, 2);
            // Holding Jump gives plain gravity, 6 - 10 × 9.81 / 60. Letting go with 2 jumps left
            // loses speed twice as fast, matching lowJumpMultiplier 2: 6 - 20 × 9.81 / 60. With 1
            // jump left, letting go changes nothing.
            Assert.Equal(6 - 10 * 9.81f * Frame, held, 0.01f);
            Assert.Equal(6 - 20 * 9.81f * Frame, RiseAfter10Frames(false, 2), 0.01f);
            Assert.Equal(held, RiseAfter10Frames(false, 1), 0.001f);
        }

        [Fact]
        public void LandingRefillsJumpsAndRestoresBoolsFromInput()
        {
            Player(State<CharacterStateLanding>());
            animator.SetBool("Falling", true);
            animator.SetBool("Landing", true);
            // CurrentJumps starts at 0 so the refill to maxJumps 2 shows; holding D should set
            // MoveRight and not MoveForward.
            actions.CurrentJumps = 0;
            actions.IsGrounded = true;
            Input.SetKey(KeyCode.D, true);
            Run(1);
            Assert.False(animator.GetBool("Falling"));
            Assert.False(animator.GetBool("Landing"));
            Assert.Equal(2, actions.CurrentJumps);
            Assert.True(animator.GetBool("MoveRight"));
            Assert.False(animator.GetBool("MoveForward"));
            Assert.True(animator.GetBool("Grounded"));
        }

        [Fact]
        public void SlidingShrinksTheCapsuleAndPushesForwardForTheTimerEachTime()
        {
            var slide = State<CharacterStateSlide>(("characterActions", actions), ("characterAbilities", abilities));
            var player = Player(slide);
            animator.SetBool("MoveForward", true);
            Run(1);
            var capsule = player.GetComponent<CapsuleCollider>();
            // Height halves from 2 to 1 while bounds.min.y stays at 0, so the capsule shrinks down
            // towards the floor rather than around its old centre.
            Assert.Equal(1, capsule.height, 0.001f);
            Assert.Equal(0, capsule.bounds.min.y, 0.01f);
            Assert.False(animator.GetBool("MoveForward"));
            Assert.True(animator.GetBool("Crouching"));

            Run(59);
            var body = player.GetComponent<Rigidbody>();
            // slideForce 20 for sliderActionTimer 0.5 s at mass 1 adds about 10 to the forward
            // speed; the tolerance of 1 covers frame rounding.
            Assert.Equal(20 * 0.5f, body.velocity.z, 1f);
            float afterTimer = body.velocity.z;
            // Once the timer has run out the push stops and, with nothing slowing the body, the
            // speed holds.
            Run(30);
            Assert.Equal(afterTimer, body.velocity.z, 0.001f);

            // Passing through another state and back re-enters the slide, which pushes for another
            // timer's worth, about 10 more.
            animator.SetState(State<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities)));
            animator.SetState(slide);
            Run(30);
            Assert.InRange(body.velocity.z, afterTimer + 9, afterTimer + 11);
        }

        [Fact]
        public void CastingAPlatformUsesAChargeAndThePlatformGoesAfterThreeSeconds()
        {
            // One charge to start: the cast uses it, and re-entering the state with 0 charges adds
            // no second platform.
            abilities.CurrentNumPlatform = 1;
            var platform = GameObject.CreatePrefab("Platform");
            Add<BoxCollider>(platform);
            var cast = State<CharacterStatePlatformJump>(("platform", platform), ("characterAbilities", abilities));
            var player = Player(cast);
            player.transform.position = new Vector3(0, 30, 0);
            var seen = new HashSet<BoxCollider>();
            // Two box colliders are seen, the floor and the one cast platform, placed at the
            // player's height of 30.
            Assert.Equal(2, RunCounting(1, seen));
            Assert.Equal(0, abilities.CurrentNumPlatform);
            Assert.Equal(30, Object.FindObjectsOfType<BoxCollider>()[1].transform.position.y, 0.1f);

            animator.SetState(cast);
            // 1 + 178 frames is just under the 180 frames of three seconds, so the platform is
            // still there; three more frames pass the mark and only the floor is left.
            Assert.Equal(2, RunCounting(178, seen));
            Assert.Equal(2, Object.FindObjectsOfType<BoxCollider>().Length);
            Run(3);
            Assert.Single(Object.FindObjectsOfType<BoxCollider>());
        }

        GameObject Gun()
        {
            // The shot has no gravity and a small trigger box, so it flies straight and meets the
            // enemy as a trigger.
            var energy = GameObject.CreatePrefab("EnergyShot");
            Add<Rigidbody>(energy, ("useGravity", false));
            Add<BoxCollider>(energy, ("isTrigger", true), ("size", new Vector3(0.3f, 0.3f, 0.3f)));
            Add<EnergyProjectile>(energy);
            var target = new GameObject("Pivot");
            // The aim pivot is turned 90 degrees, so shots fly along +x.
            target.transform.rotation = Quaternion.Euler(0, 90, 0);
            var gun = new GameObject("PowerSphere");
            Add<PowerSphere>(gun, ("characterActionsData", actions), ("energy", energy), ("target", target));
            return gun;
        }

        [Fact]
        public void AShotFliesAlongTheAimRemovesAnEnemyAndIsGoneAfterASecond()
        {
            Gun();
            // The enemy sits 4 along the aim; after 21 frames the shot is past it and the enemy is
            // gone.
            var enemy = Box("Enemy", new Vector3(4, 0, 0), new Vector3(1, 2, 1));
            enemy.tag = "Enemy";
            actions.FireEnergy = true;
            Run(1);
            actions.FireEnergy = false;
            EnergyProjectile shot = Assert.Single(Object.FindObjectsOfType<EnergyProjectile>());

            Run(20);
            Assert.True(shot.transform.position.x > 4);
            Assert.Equal(0, shot.transform.position.z, 0.001f);
            Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
            // 21 + 42 = 63 frames passes the one-second life of 60 frames, so no shot remains.
            Run(42);
            Assert.Empty(Object.FindObjectsOfType<EnergyProjectile>());
        }

        [Fact]
        public void FiringShootsEveryPointFourSecondsAndReloadsAfterTheTenthShot()
        {
            Gun();
            actions.FireEnergy = true;
            var shots = new HashSet<EnergyProjectile>();
            // Shots 0.4 s, 24 frames, apart give 3 in the first 60 frames and 10 by frame 390;
            // after the tenth a reload pause means the eleventh only comes between frames 391 and
            // 420, and 20 are counted by frame 720.
            Assert.Equal(3, RunCounting(60, shots));
            Assert.Equal(10, RunCounting(330, shots));
            Assert.Equal(11, RunCounting(30, shots));
            Assert.Equal(20, RunCounting(300, shots));
        }
    }
}
