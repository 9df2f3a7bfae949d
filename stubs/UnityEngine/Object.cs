// Stand-in for the game engine: objects, components and the scene graph, just the members the
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    public string name;

    public static implicit operator bool(Object o)
    {
        // Only null reads false here. In Unity, an object that has been destroyed also reads
        // false.
        return o != null;
    }

    /// <summary>Prefabs here are art placeholders: the copy keeps name, tag and layer only.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = (GameObject)original;
        // The copy keeps the bare name and has no component besides its Transform. Unity clones
        // every component and appends (Clone) to the name.
        GameObject copy = new GameObject(prefab.name);
        copy.tag = prefab.tag;
        copy.layer = prefab.layer;
        copy.transform.position = position;
        return copy;
    }

    /// <summary>The object leaves the scene at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        // Only a GameObject can be passed here. Unity also accepts a component and removes just
        // that component.
        Application.destroyed.Add((GameObject)obj);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public Component GetComponent(Type type)
    {
        return gameObject.GetComponent(type);
    }

    public Camera camera
    {
        get { return GetComponent(typeof(Camera)) as Camera; }
    }

    public Rigidbody2D rigidbody2D
    {
        get { return GetComponent(typeof(Rigidbody2D)) as Rigidbody2D; }
    }

    public Collider2D collider2D
    {
        get { return GetComponent(typeof(Collider2D)) as Collider2D; }
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Application.Resume(new Application.Routine { owner = this, steps = routine });
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal bool alive = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        components.Add(transform);
        Application.scene.Add(this);
    }

    /// <summary>The first object in the scene with that name, or null.</summary>
    public static GameObject Find(string name)
    {
        return Application.scene.Find(o => o.alive && o.name == name);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        MonoBehaviour behaviour = component as MonoBehaviour;
        // Awake waits for the next Application.Step here, whereas Unity calls Awake inside
        // AddComponent on an active object.
        if (behaviour != null)
            Application.toAwake.Add(behaviour);
        return component;
    }

    public Component GetComponent(Type type)
    {
        return components.Find(c => type.IsInstanceOfType(c));
    }

    /// <summary>An array whose element type is the asked type.</summary>
    public Component[] GetComponents(Type type)
    {
        List<Component> found = components.FindAll(c => type.IsInstanceOfType(c));
        Component[] array = (Component[])Array.CreateInstance(type, found.Count);
        found.CopyTo(array);
        return array;
    }

    public Collider2D collider2D
    {
        get { return GetComponent(typeof(Collider2D)) as Collider2D; }
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;
    private Transform parentTransform;
    private List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }
    }

    /// <summary>A direct child with that name, or null.</summary>
    public Transform Find(string name)
    {
        return children.Find(c => c.gameObject.name == name);
    }

    public void Rotate(Vector3 angles)
    {
        eulerAngles = eulerAngles + angles;
    }
}
