/*
 * Base for the tests: the constructor resets the engine, and the helpers run fixed 60-per-second
 * frames, create components and assets with fields set by name, and build box-collider objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectAsteroid.Tests
{
    /// <summary>Each test begins with a fresh scene; the engine stand-in keeps global state.</summary>
    public abstract class SceneTest
    {
        /// <summary>
        /// Each frame steps the engine by 1/60 s, so 60 frames make one second.
        /// </summary>
        protected const float Frame = 1 / 60f;
        /// <summary>
        /// Used as a bit index, so a mask for it is 1 &lt;&lt; 8.
        /// </summary>
        protected const int GroundLayer = 8;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts from a reset engine.
        /// </summary>
        protected SceneTest() => Engine.Reset();

        protected static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.Step(Frame);
        }

        /// <summary>Runs the frames and counts every object with a T that was in the scene in any of them.</summary>
        protected static int RunCounting<T>(int frames, HashSet<T> seen) where T : Component
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(Frame);
                // The set keeps every object ever seen, so objects destroyed in later frames still
                // count.
                seen.UnionWith(Object.FindObjectsOfType<T>());
            }
            return seen.Count;
        }

        protected static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
        {
            T component = gameObject.AddComponent<T>();
            foreach (var (field, value) in fields) Serializer.Set(component, field, value);
            return component;
        }

        protected static T Asset<T>(params (string field, object value)[] fields) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            foreach (var (field, value) in fields) Serializer.Set(asset, field, value);
            return asset;
        }

        protected static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger = false)
        {
            var box = new GameObject(name);
            box.transform.position = position;
            Add<BoxCollider>(box, ("size", size), ("isTrigger", isTrigger));
            return box;
        }
    }
}
