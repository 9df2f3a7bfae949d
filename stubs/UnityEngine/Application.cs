// Stand-in for the game engine: the scene, level loading and the frame loop that calls the
// scripts, with time and keyboard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Application
{
    /// <summary>The level builders, by level number; each builds its scene in code.</summary>
    public static Action[] levels = new Action[0];
    public static int loadedLevel;
    internal static List<GameObject> scene = new List<GameObject>();
    internal static List<GameObject> destroyed = new List<GameObject>();
    internal static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
    private static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
    private static List<Routine> routines = new List<Routine>();
    private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
    private static int pendingLevel = -1;

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float wake;
    }

    /// <summary>Takes effect at the end of the frame: every object leaves, then the level's builder runs.</summary>
    public static void LoadLevel(int index)
    {
        pendingLevel = index;
    }

    /// <summary>One frame, a fixed step of 0.02 s scaled by Time.timeScale.</summary>
    public static void Step()
    {
        Time.Tick();
        Input.NextFrame();

        List<MonoBehaviour> awaking = toAwake.FindAll(b => b.gameObject.alive);
        toAwake.Clear();
        foreach (MonoBehaviour behaviour in awaking)
            Call(behaviour, "Awake");
        toStart.AddRange(awaking);
        foreach (MonoBehaviour behaviour in toStart.ToArray())
            if (behaviour.enabled && behaviour.gameObject.alive)
            {
                toStart.Remove(behaviour);
                behaviour.started = true;
                Call(behaviour, "Start");
            }

        // Each frame runs one FixedUpdate and one Update, and both see the same fixed deltaTime.
        // Unity instead runs FixedUpdate zero or more times per frame and gives Update the real
        // frame time.
        Update("FixedUpdate");
        Physics();
        Update("Update");

        foreach (Routine routine in routines.ToArray())
            if (routine.owner.gameObject.alive && Time.time >= routine.wake)
            {
                routines.Remove(routine);
                Resume(routine);
            }
        routines.RemoveAll(r => !r.owner.gameObject.alive);

        foreach (GameObject gone in destroyed)
            gone.alive = false;
        destroyed.Clear();
        if (pendingLevel >= 0)
        {
            scene.ForEach(o => o.alive = false);
            routines.Clear();
            contacts.Clear();
            toStart.Clear();
            toAwake.Clear();
            loadedLevel = pendingLevel;
            pendingLevel = -1;
            levels[loadedLevel]();
        }
        scene.RemoveAll(o => !o.alive);
    }

    /// <summary>Runs the coroutine to its next yield; WaitForSeconds counts in scaled time.</summary>
    internal static void Resume(Routine routine)
    {
        if (!routine.steps.MoveNext())
            return;
        WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
        routine.wake = Time.time + (wait == null ? 0 : wait.seconds);
        routines.Add(routine);
    }

    internal static List<Collider2D> Colliders()
    {
        List<Collider2D> colliders = new List<Collider2D>();
        foreach (GameObject o in scene)
            if (o.alive)
                foreach (Component c in o.components)
                    if (c is Collider2D && ((Collider2D)c).enabled)
                        colliders.Add((Collider2D)c);
        return colliders;
    }

    private static void Update(string message)
    {
        foreach (GameObject o in scene.ToArray())
            foreach (Component c in o.components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (o.alive && behaviour != null && behaviour.enabled && behaviour.started)
                    Call(behaviour, message);
            }
    }

    /// <summary>
    /// Bodies move, then trigger enter, stay and exit messages and collision enter messages go to
    /// both objects of each overlapping pair.
    /// </summary>
    private static void Physics()
    {
        List<Collider2D> colliders = Colliders();
        foreach (GameObject o in scene.ToArray())
        {
            Rigidbody2D body = o.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
            if (o.alive && body != null)
                body.Move(Time.deltaTime, colliders);
        }
        HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    touching.Add((colliders[i], colliders[j]));
        foreach ((Collider2D a, Collider2D b) in touching)
        {
            bool begins = !contacts.Contains((a, b));
            // Solid pairs get only OnCollisionEnter2D, once, when they start touching. Unity also
            // sends OnCollisionStay2D and OnCollisionExit2D, which this stub never does.
            if (a.isTrigger || b.isTrigger)
                Pair(a, b, begins ? "OnTriggerEnter2D" : "OnTriggerStay2D", b, a);
            else if (begins)
                Pair(a, b, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }, new Collision2D { gameObject = a.gameObject });
        }
        foreach ((Collider2D a, Collider2D b) in contacts)
            if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.gameObject.alive && b.gameObject.alive)
                Pair(a, b, "OnTriggerExit2D", b, a);
        contacts = touching;
    }

    private static void Pair(Collider2D a, Collider2D b, string message, object toA, object toB)
    {
        Send(a.gameObject, message, toA);
        Send(b.gameObject, message, toB);
    }

    /// <summary>To every behaviour of the object that declares the message, enabled or not.</summary>
    private static void Send(GameObject target, string message, object argument)
    {
        foreach (Component c in target.components.ToArray())
            if (c is MonoBehaviour)
                Call((MonoBehaviour)c, message, argument);
    }

    private static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
    {
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
            return;
        IEnumerator routine = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) as IEnumerator;
        if (routine != null)
            behaviour.StartCoroutine(routine);
    }
}

public static class Time
{
    private static double clock;
    public static float deltaTime;
    public static float timeScale = 1;

    public static float time
    {
        get { return (float)clock; }
    }

    internal static void Tick()
    {
        deltaTime = 0.02f * timeScale;
        clock += 0.02 * timeScale;
    }
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Input
{
    private static Dictionary<string, float> axes = new Dictionary<string, float>();
    private static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

    public static float GetAxis(string axisName)
    {
        float value;
        // The axis comes back exactly as set, with no smoothing, and an axis that was never set
        // reads 0. Unity eases keyboard axes toward the pressed value and reports an undefined
        // axis as an error.
        return axes.TryGetValue(axisName, out value) ? value : 0;
    }

    public static bool GetButtonDown(string buttonName)
    {
        return down.Contains(buttonName);
    }

    /// <summary>Holds the axis at that value until set again.</summary>
    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }

    /// <summary>The button is down for the next frame only.</summary>
    public static void PressButton(string buttonName)
    {
        pressed.Add(buttonName);
    }

    internal static void NextFrame()
    {
        down = pressed;
        pressed = new HashSet<string>();
    }
}
