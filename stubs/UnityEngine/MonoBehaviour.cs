// Stand-in for the Unity engine: a script component, driven by Engine in Unity's order of calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool enabledNow;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!enabledNow && gameObject.activeInHierarchy && !destroyed)
            {
                enabledNow = true;
                Send("OnEnable");
                if (!started)
                {
                    Engine.pendingStart.Add(this);
                }
            }
        }

        internal void Disable()
        {
            if (enabledNow)
            {
                enabledNow = false;
                Send("OnDisable");
            }
            StopAllCoroutines();
        }

        internal void Send(string message)
        {
            MethodInfo method;
            if (!messages.TryGetValue((GetType(), message), out method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(GetType(), message)] = method;
            }
            try
            {
                // A message method returning IEnumerator is only called, so its body never runs;
                // Unity runs such a Start as a coroutine.
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
            copy.awoken = copy.enabledNow = copy.started = false;
            return copy;
        }
    }
}
