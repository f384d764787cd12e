using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectAsteroid.Tests
{
    /// <summary>Each test begins with a fresh scene; the engine stand-in keeps global state.</summary>
    public abstract class SceneTest
    {
        protected const float Frame = 1 / 60f;

        protected SceneTest() => Engine.Reset();

        protected static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.Step(Frame);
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
    }
}
