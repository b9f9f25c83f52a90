using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Where player actions are sent after they run locally.
	/// </summary>
	public interface IServer
	{
		bool IsFaulted { get; set; }
		/// <summary>
		/// True when actions are not sent to a game server.
		/// </summary>
		bool IsOffline { get; }
		GameClient Client { get; }
		DateTime? LastAction { get; set; }
		void Initialize(GameViewModel gameViewModel);
		Task<Reason> Execute(ActionViewModel action, Dictionary<string, ParameterValue> parameters);
		Task WaitForPendingRequests(CancellationToken token = default(CancellationToken));
	}
}
