/*
 * Generic event-args type that carries one settable value of type T, set through its constructor.
 */
using System;
using System.Security.Permissions;

namespace RepositoryManager.Utilities
{
    public class EventArgs<T> : EventArgs
    {
        public T Parameter
        {
            get;
            set;
        }

        public EventArgs(T input)
        {
            Parameter = input;
        }
    }
}
