/*
 * Connects to Google Play Games through a GoogleApiClient, lets the player sign in and out, opens
 * the achievements screen and unlocks achievements by mapped id. Sign-in is asynchronous: SignIn
 * stores a TaskCompletionSource and calls Start, which connects the client, and the nested
 * Listener completes or faults that source from the client's connection callbacks. When a
 * connection failure has a resolution, the Listener launches it as an activity with
 * REQUEST_RESOLVE, so the host activity must pass its activity results to HandleActivityResult,
 * which retries Start on success. A saved DeclineAutoSignIn flag, cleared by SignIn and set by
 * SignOut, decides whether Start connects at all, including the call made from the constructor.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.OS;
using Android.Views;
using Xamarin.Forms;
using System.Threading.Tasks;
using WelneRel.Forms.Droid;

namespace WelneRel.Forms.Droid
{
  public class AndroidAchievementService : DefaultAchievementService
  {
    /// <summary>
    /// Request codes for StartActivityForResult; HandleActivityResult recognises only
    /// REQUEST_RESOLVE, so results from the achievements screen make it return false.
    /// </summary>
    const int REQUEST_ACHIEVEMENTS = 9004;
    const int REQUEST_RESOLVE = 9000;

    /// <summary>
    /// Pending sign-in result, completed by the Listener's OnConnected or faulted by its failure
    /// callbacks; it stays null until the first SignIn or SignOut, which the callbacks tolerate
    /// through null-conditional calls.
    /// </summary>
    TaskCompletionSource<bool> _signInSource;
    readonly Listener _listener;
    readonly GoogleApiClient _client;

    public AndroidAchievementService(Activity activity)
    {
      _listener = new Listener(this);
      // One Listener serves as both the connection callbacks and the failure listener, so all
      // connection state flows through it.
      var builder = new GoogleApiClient.Builder(activity, _listener, _listener);
      builder.AddApi(GamesClass.API);
      builder.AddScope(GamesClass.ScopeGames);
      builder.SetGravityForPopups((int)GravityFlags.Center);
      _client = builder.Build();
      // Attempts an automatic connection at construction unless the player signed out earlier and
      // the decline flag was saved.
      Start();
    }

    public override void OpenAchievements()
    {
      if (!IsSignedIn)
        throw new Exception("Not signed in to Google Play Game Services.");

      var intent = GamesClass.Achievements.GetAchievementsIntent(_client);
      ((Activity)Xamarin.Forms.Forms.Context).StartActivityForResult(intent, REQUEST_ACHIEVEMENTS);
    }

    /// <summary>
    /// Reads the Listener's flag, which OnConnected sets and only SignOut clears, rather than the
    /// client's IsConnected.
    /// </summary>
    public override bool IsSignedIn => _listener.IsSignedIn;

    public override bool CanSignOut => true;

    public override SocialNetwork Network => SocialNetwork.GooglePlayGames;

    public override async Task SignIn()
    {
      if (_client.IsConnected)
        throw new Exception("Already signed in to Google Play Game Services.");

      if (_client.IsConnecting)
        throw new Exception("Already signing in to Google Play Game Services.");

      if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Xamarin.Forms.Forms.Context) != ConnectionResult.Success)
        throw new Exception("Google Play Game Services not available.");

      // The local copy keeps this call awaiting its own source even if SignOut later replaces the
      // field.
      var signInSource = _signInSource = new TaskCompletionSource<bool>();
      // Must be cleared before Start, which returns without connecting while the flag is true.
      SaveApplicationProperty("DeclineAutoSignIn", false);
      Start();
      // Completes when OnConnected fires; throws if a connection failure, a suspension or a
      // cancelled resolution faults the source.
      await signInSource.Task;
      OnPropertyChanged(nameof(IsSignedIn));
    }

    public override async Task SignOut()
    {
      if (_client.IsConnected)
      {
        _signInSource = new TaskCompletionSource<bool>();
        var result = await GamesClass.SignOut(_client);

        if (result.Status.IsSuccess)
        {
          Stop();
        }
      }

      // Runs even when the client was not connected or the sign-out call failed, so the service
      // reports signed out afterwards in every case.
      _listener.IsSignedIn = false;
      OnPropertyChanged(nameof(IsSignedIn));
      // Keeps later Start calls, including the one in the constructor on the next launch, from
      // reconnecting automatically.
      SaveApplicationProperty("DeclineAutoSignIn", true);
    }

    public override async Task UnlockAchievement(string achievementId)
    {
      // Unknown ids map to an empty string, making the call a silent no-op, as it also is when not
      // signed in.
      var id = GetId(achievementId);

      if (!string.IsNullOrEmpty(id) && IsSignedIn)
      {
        var result = await GamesClass.Achievements.UnlockImmediate(_client, id);

        if (!result.Status.IsSuccess)
          throw new Exception($"Error awarding achievement -> {result.Status.StatusMessage}");
      }
    }

    public void Start()
    {
      // A missing flag, or a missing Application, reads as false, so automatic sign-in is
      // attempted by default.
      if (GetApplicationProperty<bool>("DeclineAutoSignIn"))
        return;

      if (IsSignedIn)
        return;

      if (!_client.IsConnected)
        _client.Connect();
    }

    public void Stop()
    {
      if (_client.IsConnected)
        _client.Disconnect();
    }

    /// <summary>
    /// Returns true when the result belongs to the sign-in resolution, so the caller can treat it
    /// as consumed. Clearing IsResolving first lets a later connection failure start a new
    /// resolution.
    /// </summary>
    public bool HandleActivityResult(int requestCode, Result resultCode, Intent data)
    {
      if (requestCode == REQUEST_RESOLVE)
      {
        _listener.IsResolving = false;

        if (resultCode == Result.Ok)
          Start();
        else
          _signInSource?.TrySetException(new Exception($"Failed resolving signin to Google Play Game Services, result code: {resultCode}"));

        return true;
      }

      return false;
    }

    /// <summary>
    /// Translates app-level achievement ids into Play Games ids; two of the keys share one result,
    /// and any other input gives an empty string.
    /// </summary>
    string GetId(string id)
    {
      switch (id)
      {
        case "com.alsavio.nbalife.flashinglights":
          return "YOUR_ACHIEVEMENT_ID_01";
        case "com.alsavio.nbalife.anythingpossible":
          return "YOUR_ACHIEVEMENT_ID_02";
        case "com.alsavio.nbalife.shaqcash":
          return "YOUR_ACHIEVEMENT_ID_03";
        case "com.alsavio.betterfasterstronger":
        case "com.alsavio.nbalife.betterfasterstronger":
          return "YOUR_ACHIEVEMENT_ID_04";
        case "com.alsavio.nbalife.onfire":
          return "YOUR_ACHIEVEMENT_ID_05";
        case "com.alsavio.nbalife.finalform":
          return "YOUR_ACHIEVEMENT_ID_06";
        case "com.alsavio.nbalife.likechristmas":
          return "YOUR_ACHIEVEMENT_ID_07";
        case "com.alsavio.nbalife.ensemble":
          return "YOUR_ACHIEVEMENT_ID_08";
        case "com.alsavio.nbalife.balldontlie":
          return "YOUR_ACHIEVEMENT_ID_09";
        case "com.alsavio.nbalife.droppingdimes":
          return "YOUR_ACHIEVEMENT_ID_10";
        case "com.alsavio.nbalife.putmeincoach":
          return "YOUR_ACHIEVEMENT_ID_11";
        case "com.alsavio.nbalife.readycloseup":
          return "YOUR_ACHIEVEMENT_ID_12";
        case "com.alsavio.nbalife.frankloyd":
          return "YOUR_ACHIEVEMENT_ID_13";
        case "com.alsavio.nbalife.styleeternal":
          return "YOUR_ACHIEVEMENT_ID_14";
        case "com.alsavio.nbalife.trustprocess":
          return "YOUR_ACHIEVEMENT_ID_15";
        case "com.alsavio.nbalife.practiceman":
          return "YOUR_ACHIEVEMENT_ID_16";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Being async void, the save is started but not awaited, so callers continue before the
    /// properties are persisted and a save failure does not reach them.
    /// </summary>
    async void SaveApplicationProperty<T>(string propertyName, T value)
    {
      Xamarin.Forms.Application.Current.Properties[propertyName] = value;
      await Xamarin.Forms.Application.Current.SavePropertiesAsync();
    }

    T GetApplicationProperty<T>(string propertyName)
    {
      // The cast throws if the stored value is not of type T.
      if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Properties.TryGetValue(propertyName, out object value))
        return (T)value;

      return default(T);
    }

    /// <summary>
    /// Bridges the Java callback interfaces to the service and holds the sign-in and resolution
    /// flags the service reads.
    /// </summary>
    class Listener : Java.Lang.Object, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
      readonly AndroidAchievementService _service;

      public Listener(AndroidAchievementService service)
      {
        _service = service;
      }

      public bool IsSignedIn { get; set; }

      /// <summary>
      /// Set while a resolution activity is open, so repeated failure callbacks do not launch a
      /// second one.
      /// </summary>
      public bool IsResolving { get; set; }

      public void OnConnected(Bundle connectionHint)
      {
        IsResolving = false;
        IsSignedIn = true;
        _service._signInSource?.TrySetResult(true);

        // Records the current player's id on the base service once connected.
        if (_service._client != null)
          _service.SetSocialNetworkId(GamesClass.Players.GetCurrentPlayerId(_service._client));
      }

      public void OnConnectionSuspended(int cause)
      {
        IsResolving = false;
        _service._signInSource?.TrySetException(new Exception($"Error signing in to Google Play Game Services, result code: {cause}"));
      }

      public void OnConnectionFailed(ConnectionResult result)
      {
        // Failures that arrive while a resolution is pending are ignored; its outcome comes
        // through HandleActivityResult instead.
        if (IsResolving)
          return;

        if (result.HasResolution)
        {
          IsResolving = true;
          // The resolution activity reports back through the host activity's result with
          // REQUEST_RESOLVE, which HandleActivityResult turns into a retry or a failure.
          result.StartResolutionForResult(Xamarin.Forms.Forms.Context as Activity, REQUEST_RESOLVE);
        }
        else
        {
          _service._signInSource?.TrySetException(new Exception($"OnConnectionFailed -> {result.ErrorMessage}"));
        }
      }
    }
  }
}
