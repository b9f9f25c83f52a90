/*
 * Local notification service whose Queue and Delete calls have no effect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	public class DefaultLocalNotifications : ILocalNotifications
	{
		public void Delete(string queueId, string actionId)
		{
		}

		public void Queue(string queueId, string actionId, TimeSpan time)
		{
		}
	}
}
