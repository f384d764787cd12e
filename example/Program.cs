// The host: does the engine's part of loading the game's scene through the UnityEngine stand-in and running frames
// from typed input. Each line names what is held and for how many frames, for example "W x=2 30".
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ProjectAsteroid.Example
{
    public static class Program
    {
        const float Frame = 1 / 60f;
        const int GroundLayer = 8;
        static readonly string[] Keys = { "W", "A", "S", "D", "Space", "C", "LeftShift", "Fire1" };

        static T Asset<T>(params (string field, object value)[] fields) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            foreach (var (field, value) in fields) Serializer.Set(asset, field, value);
            return asset;
        }

        static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
        {
            T component = gameObject.AddComponent<T>();
            foreach (var (field, value) in fields) Serializer.Set(component, field, value);
            return component;
        }

        static GameObject Child(GameObject parent, string name, Vector3 position)
        {
            var child = new GameObject(name);
            child.transform.position = position;
            child.transform.parent = parent.transform;
            return child;
        }

        public static void Main()
        {
            var actions = Asset<CharacterActionsData>(("groundDistance", 0.3f), ("ceilingDistance", 0.5f),
                ("cameraYAxisPositiveClamp", 60f), ("cameraYAxisNegativeClamp", -30f), ("playerSpeedRotation", 10f), ("rotationSpeed", 2f),
                ("moveSpeed", 5f), ("jumpForce", 6f), ("lowJumpMultiplier", 2f), ("jumpAirControl", 6f), ("currentJumps", 2), ("maxJumps", 2));
            var abilities = Asset<CharacterAbilities>(("slideUnlocked", true), ("sliderActionTimer", 0.5f), ("slideForce", 20f),
                ("maxNumPlatform", 2), ("currentNumPlatform", 2));
            var stats = Asset<CharacterStats>(("health", 100));
            var walking = Asset<CharacterStateMovement>(("characterActions", actions), ("abilities", abilities));

            var edgeSphere = GameObject.CreatePrefab("EdgeSphere");
            var energyShot = GameObject.CreatePrefab("EnergyShot");
            Add<Rigidbody>(energyShot, ("useGravity", false));
            Add<BoxCollider>(energyShot, ("isTrigger", true), ("size", new Vector3(0.3f, 0.3f, 0.3f)));
            Add<EnergyProjectile>(energyShot, ("dmgAmount", 25));

            var player = GameObject.CreatePrefab("Player");
            player.tag = "Player";
            Add<CapsuleCollider>(player, ("center", new Vector3(0, 1, 0)));
            Add<Rigidbody>(player);
            Add<CharacterController>(player, ("characterAbilities", abilities), ("characterStats", stats));
            Add<CharacterRayCast>(player, ("raycastEdgeSphere", edgeSphere), ("layerMaskGround", (LayerMask)(1 << GroundLayer)), ("characterActions", actions));
            Add<KeyboardInput>(player, ("actionsData", actions));
            var pivot = Child(player, "CameraPivot", new Vector3(0, 1.6f, 0));
            Add<CharacterCameraController>(Child(player, "Camera", new Vector3(0, 2.5f, -4)),
                ("characterActions", actions), ("target", pivot.transform), ("player", player.transform));
            Add<PowerSphere>(Child(player, "PowerSphere", new Vector3(0, 1.2f, 0.6f)), ("characterActionsData", actions), ("energy", energyShot), ("target", pivot));
            Add<Animator>(Child(player, "Model", Vector3.zero)).SetState(walking);

            SceneManager.Register(0, () =>
            {
                var ground = new GameObject("Ground") { tag = "Ground", layer = GroundLayer };
                ground.transform.position = new Vector3(0, -0.5f, 0);
                Add<BoxCollider>(ground, ("size", new Vector3(20, 1, 20)));
                var deathZone = new GameObject("DeathZone");
                deathZone.transform.position = new Vector3(0, -20, 0);
                Add<BoxCollider>(deathZone, ("size", new Vector3(200, 1, 200)));
                Add<DeathZone>(deathZone);
                Add<GameManager>(new GameObject("GameManager"), ("player", player), ("CharacterActionsData", actions));
            });
            SceneManager.LoadScene(0);
            Engine.Step(0);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                foreach (string key in Keys) Input.SetButton(key, words.Contains(key));
                Input.SetButton("Jump", words.Contains("Space"));
                Input.SetAxis("Mouse X", Axis(words, "x="));
                Input.SetAxis("Mouse Y", Axis(words, "y="));
                int frames = words.Length > 0 && int.TryParse(words[^1], out int n) ? n : 1;
                for (int i = 0; i < frames; i++) Engine.Step(Frame);

                GameObject current = GameObject.FindGameObjectWithTag("Player");
                Console.WriteLine($"position {(current == null ? "(restarting)" : current.transform.position.ToString())} grounded {actions.IsGrounded} health {stats.Health} shots {UnityEngine.Object.FindObjectsOfType<EnergyProjectile>().Length}");
            }
        }

        static float Axis(string[] words, string prefix)
        {
            string word = words.FirstOrDefault(w => w.StartsWith(prefix));
            return word == null ? 0 : float.Parse(word.Substring(prefix.Length), CultureInfo.InvariantCulture);
        }
    }
}
