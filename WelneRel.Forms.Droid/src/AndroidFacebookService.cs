using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Facebook sign-in through the Facebook SDK's LoginManager. The SDK reports the login through
    /// the activity result, which MainActivity hands to this service.
    /// </summary>
    public class AndroidFacebookService : FacebookService
    {
        private readonly ICallbackManager _callbackManager = CallbackManagerFactory.Create();
        private AccessToken _accessToken;

        public AndroidFacebookService()
        {
            LoginManager.Instance.RegisterCallback(_callbackManager, new LoginCallback(this));
        }

        public override bool IsSignedIn => _accessToken != null;

        /// <summary>
        /// Signed out, asks the SDK to log in with the friends permission: its callback ends the
        /// login, and a success runs this again, signed in, for the base login.
        /// </summary>
        public override Task Login()
        {
            if (IsSignedIn)
                return base.Login();
            LoginManager.Instance.LogInWithReadPermissions((Activity)Xamarin.Forms.Forms.Context, new[] { Permission });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every result goes to the SDK's callback manager, which picks out its own, so the result
        /// always counts as consumed.
        /// </summary>
        public bool HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            _callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
            return true;
        }

        class LoginCallback : Java.Lang.Object, IFacebookCallback
        {
            private readonly AndroidFacebookService _service;

            public LoginCallback(AndroidFacebookService service)
            {
                _service = service;
            }

            /// <summary>
            /// A successful login signs the user in and runs the base login (friend matching).
            /// </summary>
            public async void OnSuccess(Java.Lang.Object result)
            {
                _service._accessToken = result.JavaCast<LoginResult>().AccessToken;
                await _service.Login();
            }

            /// <summary>
            /// A cancelled login leaves the user signed out.
            /// </summary>
            public void OnCancel()
            {
                ServiceContainer.Resolve<Logger>().Important("Facebook login cancelled");
            }

            public void OnError(FacebookException error)
            {
                ServiceContainer.Resolve<Logger>().Important("Facebook login failed: {0}", error);
            }
        }
    }
}
