/*
 * Three blocking helpers for the tests. For starts a call and blocks until its callback hands back
 * a value. Until checks a condition every 100 ms up to a time limit. Pumping does the same while
 * handling the thread's window messages, so that replies posted to the thread can arrive.
 */
using System;
using System.Threading;

namespace CYTAVIO.Tests
{
    /// <summary>Waits for the one callback an asynchronous client call makes.</summary>
    internal static class Wait
    {
        public static T For<T>(Action<Action<T>> start)
        {
            T result = default(T);
            using (var done = new ManualResetEvent(false))
            {
                start(value =>
                {
                    result = value;
                    done.Set();
                });
                // A callback that does not come within 30 s ends the wait with a TimeoutException.
                if (!done.WaitOne(TimeSpan.FromSeconds(30)))
                    throw new TimeoutException("no callback");
            }
            return result;
        }

        public static bool Until(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The condition is checked before the deadline, so a condition that is already
                // true returns true even with 0 seconds.
                if (DateTime.Now > end) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>Until, with the thread's window messages handled meanwhile (its replies are posted there).</summary>
        public static bool Pumping(Func<bool> condition, int seconds)
        {
            return Until(() =>
            {
                System.Windows.Forms.Application.DoEvents();
                return condition();
            }, seconds);
        }
    }
}
