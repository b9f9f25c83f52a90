/*
 * Runs each action at once on the calling thread and reports that no invoke is needed.
 */
using System;

namespace WelneRel.Core.Models
{
	public class DefaultSynchronize : ISynchronize
	{
		public bool IsInvokeRequired
		{
			get { return false; }
		}

		public void BeginInvokeOnMainThread(System.Action action)
		{
			action();
		}
	}
}
