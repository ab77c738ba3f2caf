using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as the engine does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and builds its objects in code as the scene would hold them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject.AddComponent<T>();
    }

    // A scene object with a 1 x 1 box collider, and the script of the given type when one is named.
    protected static dynamic Body(string name, float x, float y = 0, string tag = "Untagged", Type script = null)
    {
        BoxCollider2D collider = Add<BoxCollider2D>(name, x, y, tag);
        return script == null ? collider.gameObject : AddComponent(collider.gameObject, script);
    }

    static object AddComponent(GameObject gameObject, Type type)
    {
        return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
    }

    // Gives every empty public GameObject and UI field an object of its own, as the scene sets them.
    protected static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.GetValue(component) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(component, new GameObject(field.Name));
            }
            else if (field.FieldType.Namespace == "UnityEngine.UI")
            {
                field.SetValue(component, AddComponent(new GameObject(field.Name), field.FieldType));
            }
        }
    }

    // Sets a serialized private field, as the scene does.
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static Camera MainCamera()
    {
        return Add<Camera>("Main Camera", tag: "MainCamera");
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Engine.RunFrame(0.1f);
        }
    }
}
