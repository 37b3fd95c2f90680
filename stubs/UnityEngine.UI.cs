// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the widgets hold
// what is set on them, and a press runs the one handler that the scene wired, as Unity's
// persistent listeners do. Written from the game's callers and the example's scenes.
using System;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent
	{
		public Object target;
		public string method;
		public string argument;

		public void AddPersistentListener (Object target, string method, string argument = null)
		{
			this.target = target;
			this.method = method;
			this.argument = argument;
		}

		// A given argument replaces the wired one.
		public void Invoke (string arg = null)
		{
			if (target == null) return;
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Length == 0 ? null : new object[] { Convert.ChangeType (arg ?? argument, ps[0].ParameterType) };
			m.Invoke (target, args);
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
		public UnityEvent onValueChanged = new UnityEvent ();
	}
}
