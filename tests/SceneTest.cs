using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a scene holds them, each test in a fresh world.
public abstract class SceneTest
{
    /// <summary>
    /// NonPublic is included so that private serialized fields can be reached too.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    protected SceneTest() => Host.Reset();

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field fails here with a
    /// NullReferenceException.
    /// </summary>
    protected static void Set(object target, string field, object value) => target.GetType().GetField(field, Fields).SetValue(target, value);

    protected static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Fields).GetValue(target);

    // Gives each empty serialized object field a new object of its own, named after the field.
    protected static void Fill(Component script)
    {
        // Only null fields are filled, so values already set are kept; fields that are not objects
        // stay null.
        foreach (var f in script.GetType().GetFields(Fields))
            if (f.GetValue(script) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                f.SetValue(script, f.FieldType == typeof(GameObject) ? new GameObject(f.Name)
                    : typeof(Component).IsAssignableFrom(f.FieldType) ? new GameObject(f.Name).AddComponent(f.FieldType) : null);
    }

    protected static BoxCollider2D Collider(string tag, float x = 0, float y = 0)
    {
        var g = new GameObject(tag) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<BoxCollider2D>();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Values are compared to 3 decimal places so float drift from the 0.25 s steps still
        // passes.
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
