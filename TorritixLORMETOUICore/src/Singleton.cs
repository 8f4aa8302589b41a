/*
 * Gives one lazily created shared instance through double-checked locking, beside public static
 * fields for client mode, single-instance mode and a runtime mutex.
 */
using System;
using System.Threading;

namespace Torritix.LORMETO.UI.Core
{
    public sealed class Singleton
    {
        /// <summary>
        /// Volatile lets the unlocked null check see the instance only once fully built.
        /// </summary>
        private static volatile Singleton instance;
        private static readonly object syncRoot = new Object();
        public static bool IsClientMode = false;
        public static Mutex RuntimeModeMutex=null;
        public static bool IsSingleInstance = true;
        private Singleton() { }

        public static Singleton Instance
        {
            get 
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new Singleton();
                    }
                }
                return instance;
            }
        }
    }
}
