// Stand-in for Unity's object model (UnityEngine): Object with Unity's null, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and coroutines. The frames themselves are run by Player (Player.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		internal static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object o)
		{
			if (Alive(o)) Player.doomed.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.keep = true;

		public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = (copy as Component)?.transform ?? (copy as GameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static Object FindObjectOfType(Type type) =>
			Player.LiveComponents().FirstOrDefault(c => type.IsInstanceOfType(c));
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, asset, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Player.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// In this stub SetActive only sets the flag; Unity also calls OnEnable or OnDisable on the
		/// object's scripts when its active state in the hierarchy changes.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public void SetActiveRecursively(bool value)
		{
			active = value;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (Player.running && !asset) Player.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		internal IEnumerable<GameObject> Tree(bool inactiveToo)
		{
			if (!inactiveToo && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(inactiveToo)) yield return g;
		}

		public Component GetComponentInChildren(Type type) => Tree(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public T[] GetComponentsInChildren<T>() => Tree(false).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary>Calls the method on every MonoBehaviour of the object, enabled or not; an error line when none has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == methodName
					&& (x.GetParameters().Length == 0 || x.GetParameters().Length == 1 && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value))));
				if (m == null) continue;
				received = true;
				Player.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			return Player.Live().FirstOrDefault(g => Matches(g, parts, parts.Length - 1));
		}

		static bool Matches(GameObject g, string[] parts, int i) =>
			g.name == parts[i] && (i == 0 || g.transform.parent != null && Matches(g.transform.parent.gameObject, parts, i - 1));

		/// <summary>
		/// A tag that is not defined gives null here, and an empty array from
		/// FindGameObjectsWithTag, unlike Unity, which throws for any tag not defined in the
		/// project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Player.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		/// <summary>
		/// This stub keeps the local position, rotation and scale, so the world pose moves with the
		/// new parent; Unity's SetParent(parent) keeps the world pose and changes the local values
		/// instead.
		/// </summary>
		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public Transform root => parent == null ? this : parent.root;
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}
		public Vector3 eulerAngles => rotation.eulerAngles;

		/// <summary>The world point of a local one.</summary>
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Player.Step(c);
			if (!c.done) Player.routines.Add(c);
			return c;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float until;
		internal Coroutine waitFor;
		internal bool done;
		internal int frame = -1;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
