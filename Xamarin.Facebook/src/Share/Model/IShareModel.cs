using System;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Model
{
	// Marker interface of the shareable content classes (GameRequestContent, AppInviteContent,
	// ShareContent); like Parcelable it adds no members of its own.
	[Register ("com/facebook/share/model/ShareModel", "", "Xamarin.Facebook.Share.Model.IShareModelInvoker")]
	public interface IShareModel : global::Android.OS.IParcelable
	{
	}
}
