using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Fills the analytics Device description.
	/// </summary>
	public interface IDeviceInfoService
	{
		void Initialize(AnalyticsViewModel analytics);
	}
}
