using System;

namespace WelneRel.Core.Models
{
	public interface ILocalNotifications
	{
		/// <summary>
		/// Shows a notification for the queued action after the given time.
		/// </summary>
		void Queue(string queueId, string actionId, TimeSpan time);
		void Delete(string queueId, string actionId);
	}
}
