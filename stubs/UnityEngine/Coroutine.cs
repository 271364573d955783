// Stand-in for the Unity engine: a running coroutine and the yield it waits on.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        internal bool endOfFrame;
        internal int frame;
        internal double wakeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due
        {
            get { return !done && !endOfFrame && frame < Engine.frameCount && Engine.clock + 1e-6 >= wakeAt; }
        }

        internal void Step()
        {
            endOfFrame = false;
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (!more)
            {
                done = true;
                return;
            }
            frame = Engine.frameCount;
            wakeAt = 0;
            // Any other yield, a Coroutine included, resumes next frame; Unity waits until a
            // yielded Coroutine finishes.
            if (routine.Current is WaitForSeconds wait)
            {
                wakeAt = Engine.clock + wait.seconds;
            }
            endOfFrame = routine.Current is WaitForEndOfFrame;
        }
    }
}
