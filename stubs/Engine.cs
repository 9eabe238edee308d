// A plain stand-in for the Unity engine: the host's side. Engine is the stand-in's own class, no part
// of the engine's API; the example and the tests play the engine's part through it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static int frameCount;

        public static Vector3 MousePosition { get; set; }

        // The key is down in the next frame only.
        public static void Press(KeyCode key) => Input.pressed.Add(key);
        public static void Hold(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }
        public static void Click(int button) => Input.clicked.Add(button);
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Input.Clear();
            MousePosition = Vector3.zero;
            Time.deltaTime = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.active = new SceneManagement.Scene();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1;
            Application.ClearQuitting();
            Random.random = new System.Random(1);
        }

        static bool Running(MonoBehaviour b) => b.Alive && b.enabled && b.gameObject.activeInHierarchy;

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy)
                {
                    foreach (Component c in o.components)
                    {
                        if (c is MonoBehaviour mb)
                        {
                            behaviours.Add(mb);
                        }
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    b.Call("Awake");
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Running(b))
                {
                    b.Call("Update");
                }
            }
            foreach (Timer t in invokes.ToArray())
            {
                if (t.due <= Time.time && invokes.Contains(t))
                {
                    if (t.repeat < 0)
                    {
                        invokes.Remove(t);
                    }
                    t.due += t.repeat;
                    if (t.owner.Alive)
                    {
                        t.owner.Call(t.method);
                    }
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.frame <= frameCount && r.due <= Time.time)
                {
                    routines.Remove(r);
                    if (r.owner.Alive && r.owner.gameObject.activeInHierarchy)
                    {
                        Resume(r);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Running(b))
                {
                    b.Call("LateUpdate");
                }
            }
            foreach (var d in destroys.ToArray())
            {
                if (d.due <= Time.time)
                {
                    destroys.Remove(d);
                    if (d.obj is GameObject g)
                    {
                        Remove(g.transform);
                        g.transform.parentField?.children.Remove(g.transform);
                    }
                }
            }
            Input.EndFrame();
        }

        static void Remove(Transform t)
        {
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
            invokes.RemoveAll(i => i.owner.gameObject == null);
            foreach (Transform child in t.children)
            {
                Remove(child);
            }
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        internal static void Resume(Routine r)
        {
            if (r.body.MoveNext())
            {
                r.frame = frameCount + 1;
                r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                routines.Add(r);
            }
        }
    }
}
