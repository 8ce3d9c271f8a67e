// Stand-in for the Unity engine, which is not on this machine: only what src/, the start and the
// example call. One scene that is never unloaded; the player (example/) sends the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public readonly string name;

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Debug.Log("[Scene] " + name + (value ? " shown" : " hidden"));
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                Call(component, methodName);
            }
        }

        private static void Call(MonoBehaviour component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the other scripts go on.
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;

        public void StartCoroutine(IEnumerator routine)
        {
            // Here every yield is already done, so the routine runs through at once.
            while (routine.MoveNext())
            {
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}

// Imported by two scripts, which use nothing of it.
namespace UnityEngine.UI
{
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> listeners;

        public void AddListener(Action<T0> call)
        {
            listeners += call;
        }

        public void Invoke(T0 arg0)
        {
            listeners?.Invoke(arg0);
        }
    }

    public class UnityEvent<T0, T1>
    {
        private Action<T0, T1> listeners;

        public void AddListener(Action<T0, T1> call)
        {
            listeners += call;
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            listeners?.Invoke(arg0, arg1);
        }
    }
}
