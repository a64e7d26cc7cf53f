// Stand-in for Unity: the engine's own loop (life cycle, messages, coroutines, Invoke, cloning,
// destruction, mouse and trigger messages). The Host class drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Scene
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float every;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool started;
        internal static int frame;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hovered, pressed;
        const double Epsilon = 1e-4;

        /// <summary>Calls the named method of the behaviour, private ones too, if it has one.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown with its own stack trace and ends the whole
                // step; Unity logs an exception thrown from a message and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void SendAll(GameObject g, string message, params object[] args)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Send(c, message, args);
        }

        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            c.Wake();
        }

        /// <summary>Runs the coroutine to its next yield; false when it has ended.</summary>
        internal static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : Time.now;
            c.resumeFrame = frame + 1;
            return true;
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.now += dt;
            if (!started)
            {
                started = true;
                foreach (GameObject g in objects.ToArray())
                    foreach (Component c in g.components.ToArray()) Wake(c);
            }
            Triggers();
            Input.down = Input.pendingDown;
            Input.up = Input.pendingUp;
            Input.pendingDown = Input.pendingUp = false;
            Mouse();

            List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.startDone && Live(b))
                {
                    b.startDone = true;
                    Send(b, "Start");
                }
            }
            // Update is the only per-frame message after Start; this stub calls no FixedUpdate or
            // LateUpdate, both of which Unity calls during play.
            foreach (MonoBehaviour b in behaviours)
                if (b.startDone && Live(b)) Send(b, "Update");

            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.now + Epsilon) continue;
                if (i.every > 0) i.at += i.every; else invokes.Remove(i);
                if (i.owner.destroyed) invokes.Remove(i); else Send(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (frame >= c.resumeFrame && Time.now + Epsilon >= c.resumeAt && !Advance(c)) coroutines.Remove(c);
            }

            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            Input.down = Input.up = false;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                g.destroyed = true;
                objects.Remove(g);
                g.transform.parentTransform?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            // Only OnDestroy is sent; Unity first sends OnDisable to a behaviour that is enabled
            // on an active object.
            if (c is MonoBehaviour && c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        internal static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            hovered = pressed = null;
            started = false;
            frame = 0;
            Time.now = 0;
            Input.pendingDown = Input.pendingUp = false;
        }

        static IEnumerable<Collider2D> Colliders()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed);
        }

        /// <summary>The enabled collider under the point that is nearest the camera (the lowest z).</summary>
        internal static Collider2D ColliderAt(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
                if (c.Contains(point) && (best == null || c.transform.position.z <= best.transform.position.z)) best = c;
            return best;
        }

        /// <summary>
        /// Only enter, exit, down, up and up-as-button are sent; Unity also sends OnMouseOver each
        /// frame the pointer rests on a collider and OnMouseDrag while the press is held.
        /// </summary>
        static void Mouse()
        {
            Collider2D hit = ColliderAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            GameObject over = hit == null ? null : hit.gameObject;
            if (over != hovered)
            {
                if (hovered) SendAll(hovered, "OnMouseExit");
                if (over) SendAll(over, "OnMouseEnter");
                hovered = over;
            }
            if (Input.down)
            {
                pressed = over;
                if (over) SendAll(over, "OnMouseDown");
            }
            if (Input.up)
            {
                if (pressed)
                {
                    SendAll(pressed, "OnMouseUp");
                    if (pressed == over) SendAll(pressed, "OnMouseUpAsButton");
                }
                pressed = null;
            }
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent, and a pair needs no Rigidbody2D; Unity also sends
        /// OnTriggerStay2D and OnTriggerExit2D, and sends none of them unless one of the two
        /// objects has a Rigidbody2D.
        /// </summary>
        static void Triggers()
        {
            Collider2D[] all = Colliders().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b))) entered.Add((a, b));
                    }
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.destroyed && !b.destroyed) SendAll(a.gameObject, "OnTriggerEnter2D", b);
                if (!a.destroyed && !b.destroyed) SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        /// <summary>Instantiate: copies the hierarchy, its public and [SerializeField] fields, and
        /// points references into the hierarchy at the copies.</summary>
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(root, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (started)
                foreach (var pair in map.ToArray())
                    if (pair.Value is Component c) Wake(c);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            Type type = value?.GetType();
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System"))
            {
                object n = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, n, map);
                return n;
            }
            // Any other value is passed on unchanged, so a public field holding, say, a dictionary
            // is shared by the original and the copy; Unity's Instantiate copies only serialized
            // data, so such a field in the copy keeps its initial value.
            return value;
        }
    }
}
