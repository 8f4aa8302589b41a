using System;
using System.Collections.Generic;

namespace Utilities
{
	/// <summary>
	/// Holds a process-wide thread count and a table of running tasks keyed by string. Both are
	/// plain static fields that callers read and replace directly, with no synchronization in this
	/// class.
	/// </summary>
	public sealed class CheckNoOfThreadsSpawned
	{
		public enum TypesOfTasks 
		{
			PluginDownload
		}

		// do not instantiate!
		private CheckNoOfThreadsSpawned()
		{
		}

		public static int CheckNoThreads
		{
			get { return noOfThreads; }
			set { noOfThreads = value; }
		}

		public static Dictionary<string, Enum> TasksRunning
		{
			get { return tasksRunning; }
			set { tasksRunning = value; }
		}

		private static int noOfThreads = 0;
		
		/// <summary>
		/// Values are typed as Enum, so entries such as TypesOfTasks.PluginDownload fit.
		/// </summary>
		private static Dictionary<string, Enum> tasksRunning = new Dictionary<string, Enum>();
	}
}
