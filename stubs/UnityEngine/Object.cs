// A plain stand-in for the Unity engine's Object: names, lookup, destruction, and Unity's rule that a
// destroyed object equals null.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject gameObject in Engine.objects)
			{
				if (gameObject.activeInHierarchy)
				{
					foreach (Component component in gameObject.components)
					{
						if (!component.destroyed && type.IsInstanceOfType(component))
						{
							return component;
						}
					}
				}
			}
			return null;
		}

		public static void DestroyImmediate(Object obj)
		{
			// Destroying a Transform does nothing here, without any message; Unity refuses it with
			// an error.
			if (obj is GameObject)
			{
				Engine.Destroy((GameObject)obj);
			}
			else if (obj is Component && !(obj is Transform))
			{
				Engine.Destroy((Component)obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject gameObject = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			// Unity applies this only to root objects and warns otherwise; here the root of any
			// given object is kept.
			gameObject.transform.Root().gameObject.kept = true;
		}

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
