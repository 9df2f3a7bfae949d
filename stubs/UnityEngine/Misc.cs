// Stand-in for the game engine: camera, animator, sound and art placeholders. Nothing is rendered
// and no sound device is opened.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Orthographic, looking down z from its position.</summary>
public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public float aspect = 16f / 9;

    /// <summary>x and y from 0 to 1 across the view; z is the depth from the camera.</summary>
    public Vector3 WorldToViewportPoint(Vector3 position)
    {
        Vector3 offset = position - transform.position;
        return new Vector3(offset.x / (2 * orthographicSize * aspect) + 0.5f, offset.y / (2 * orthographicSize) + 0.5f, offset.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position)
    {
        return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
    }
}

/// <summary>Keeps the values and the triggers set, so that a run can read them.</summary>
public class Animator : Behaviour
{
    public Dictionary<string, float> floats = new Dictionary<string, float>();
    public List<string> triggers = new List<string>();

    public void SetFloat(string name, float value)
    {
        floats[name] = value;
    }

    public void SetTrigger(string name)
    {
        triggers.Add(name);
    }
}

/// <summary>A named placeholder.</summary>
public class AudioClip : Object
{
    public AudioClip(string name)
    {
        this.name = name;
    }
}

/// <summary>A named placeholder.</summary>
public class Sprite : Object
{
    public Sprite(string name)
    {
        this.name = name;
    }
}

public class AudioSource : Behaviour
{
    /// <summary>Prints one line naming the clip.</summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
    {
        Console.WriteLine("sound: " + clip.name);
    }
}

public class HideInInspector : Attribute
{
}
