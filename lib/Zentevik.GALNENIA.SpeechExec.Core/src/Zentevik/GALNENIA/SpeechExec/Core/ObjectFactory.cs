using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
	/// <summary>
	/// The product's registry of shared instances. GetInstance returns the registered instance of a
	/// type when there is one; otherwise it creates a new one (non-public constructors too) and,
	/// when asked to, registers it for every later call.
	/// </summary>
	public static class ObjectFactory
	{
		private static readonly Dictionary<Type, object> m_instances = new Dictionary<Type, object>();
		private static readonly object m_lock = new object();

		/// <summary>
		/// The registered instance of T, else a new one that is not registered.
		/// </summary>
		public static T GetInstance<T>()
		{
			return GetInstance<T>(false);
		}

		/// <summary>
		/// The registered instance of T, else a new one, registered when register is true.
		/// </summary>
		public static T GetInstance<T>(bool register)
		{
			return GetInstance<T, T>(register);
		}

		/// <summary>
		/// The registered instance of T, else a new one built with the given constructor arguments.
		/// </summary>
		public static T GetInstance<T>(bool register, params object[] args)
		{
			return GetInstance<T, T>(register, args);
		}

		/// <summary>
		/// The registered instance of T, else a new one built with the given constructor arguments
		/// and not registered.
		/// </summary>
		public static T GetInstance<T>(params object[] args)
		{
			return GetInstance<T, T>(false, args);
		}

		/// <summary>
		/// The instance registered under TI, else a new TC that is not registered.
		/// </summary>
		public static TI GetInstance<TI, TC>() where TC : TI
		{
			return GetInstance<TI, TC>(false);
		}

		/// <summary>
		/// The instance registered under TI, else a new TC registered under TI when register is true.
		/// </summary>
		public static TI GetInstance<TI, TC>(bool register, params object[] args) where TC : TI
		{
			lock (m_lock)
			{
				object instance;
				if (m_instances.TryGetValue(typeof(TI), out instance))
				{
					return (TI)instance;
				}
				TI created = (TI)Activator.CreateInstance(typeof(TC),
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
					null, args ?? new object[0], null);
				if (register)
				{
					m_instances[typeof(TI)] = created;
				}
				return created;
			}
		}

		/// <summary>
		/// True when an instance of T is registered.
		/// </summary>
		public static bool ContainsInstance<T>()
		{
			lock (m_lock)
			{
				return m_instances.ContainsKey(typeof(T));
			}
		}

		/// <summary>
		/// Registers the instance under the given type, replacing an earlier one.
		/// </summary>
		public static void RegisterInstance(Type type, object instance)
		{
			lock (m_lock)
			{
				m_instances[type] = instance;
			}
		}

		/// <summary>
		/// Registers the instance under T, replacing an earlier one.
		/// </summary>
		public static void RegisterInstance<T>(T instance)
		{
			RegisterInstance(typeof(T), instance);
		}

		/// <summary>
		/// Removes the instance registered under the given type.
		/// </summary>
		public static void UnregisterInstance(Type type)
		{
			lock (m_lock)
			{
				m_instances.Remove(type);
			}
		}

		/// <summary>
		/// Removes the registration under T when it is this instance.
		/// </summary>
		public static void UnregisterInstance<T>(T instance)
		{
			lock (m_lock)
			{
				object registered;
				if (m_instances.TryGetValue(typeof(T), out registered) && ReferenceEquals(registered, instance))
				{
					m_instances.Remove(typeof(T));
				}
			}
		}
	}
}
