// Stand-in for Unity's engine (UnityEngine), not Unity itself: its objects, components and assets,
// with only the members that the game's scripts call. Written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		internal static List<Object> s_all = new List<Object>();
		internal bool m_destroyed;
		private string m_name = string.Empty;

		public Object()
		{
			s_all.Add(this);
		}

		public virtual string name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public static void Destroy(Object obj)
		{
			// The object goes at once here. Unity delays destruction until after the current
			// Update loop.
			obj.Release();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component component = target as Component;
			((GameObject)(component != null ? component.gameObject : target)).m_kept = true;
		}

		internal virtual void Release()
		{
			m_destroyed = true;
			s_all.Remove(this);
		}

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.m_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if(!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_kept;
		public bool active = true;
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.s_objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Renderer renderer
		{
			get
			{
				return GetComponent<Renderer>();
			}
		}

		public Collider collider
		{
			get
			{
				return GetComponent<Collider>();
			}
		}

		// Awake runs at once.
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			m_components.Add(component);
			Engine.SendMessage(component as MonoBehaviour, "Awake", null);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in m_components)
			{
				if(component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole here. Unity's Find also takes a path with '/'.
			return Engine.s_objects.Find(delegate(GameObject obj) { return obj.active && obj.name == name; });
		}

		// Calls the method of that name on each behaviour of the object that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component component in m_components.ToArray())
			{
				Engine.SendMessage(component as MonoBehaviour, methodName, value);
			}
		}

		internal override void Release()
		{
			base.Release();
			Engine.s_objects.Remove(this);
			foreach(Component component in m_components.ToArray())
			{
				component.Release();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get
			{
				return gameObject.name;
			}
			set
			{
				gameObject.name = value;
			}
		}

		public Transform transform
		{
			get
			{
				return gameObject.transform;
			}
		}

		public Collider collider
		{
			get
			{
				return gameObject.collider;
			}
		}

		public Renderer renderer
		{
			get
			{
				return gameObject.renderer;
			}
		}

		internal override void Release()
		{
			base.Release();
			gameObject.m_components.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		// Runs the body up to its first yield before it returns.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if(!coroutine.m_done)
			{
				Engine.s_coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	public class Collider : Component
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animation : Behaviour
	{
		public void Play()
		{
			Debug.Log("Animation plays on " + name);
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("Sound " + clip.name + " plays at volume " + volumeScale);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture = new Texture2D();
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	public class Resources
	{
		// Reads Resources/PATH.asset from the unpacked APK: each "m_field: value" line fills that
		// field of a new asset of the type. Null when there is no such asset.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".asset");
			if(!File.Exists(file))
			{
				return null;
			}
			ScriptableObject asset = ScriptableObject.CreateInstance(systemTypeInstance);
			asset.name = Path.GetFileNameWithoutExtension(file);
			foreach(string line in File.ReadAllLines(file))
			{
				int colon = line.IndexOf(':');
				Engine.SetField(asset, line.Substring(0, colon), line.Substring(colon + 1).Trim());
			}
			return asset;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
