/*
 * Starts offline play by feeding saved and embedded data into the game view model. Login begins
 * reading the per-user save first and awaits it only once the language, image list and compressed
 * game stream have been loaded from the caller's assembly. It then loads the game, copies the
 * stored credentials onto the server client and tries an online login. Save writes the game state
 * back under the same "<username>.save" key, so both methods address one file only while
 * Settings.Username stays the same.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    public class OfflineViewModel
    {
        private readonly GameViewModel _gameViewModel;
        private readonly ISettings _settings;

        public OfflineViewModel(GameViewModel gameViewModel)
        {
            _gameViewModel = gameViewModel;
            _settings = new PCLStorageSettings();
        }
        private readonly JsonSerializer _serializer = JsonConstants.CreateSerializer();

        /// <summary>
        /// The sender's type only serves to locate the assembly that embeds the resources.
        /// </summary>
        public async Task Login(object sender)
        {
            var assembly = sender.GetType().GetAssembly();
            // Not awaited here, so the save read overlaps the resource loads below.
            var task = LoadSave();

            // Language parsing runs on a thread-pool thread, off the caller's context.
            await Task.Factory.StartNew(() => {
                _gameViewModel.Language.Load(LoadFileFromAssembly<Language>(assembly, "Language"));
            });

            await _gameViewModel.Cache.LoadUrls(LoadFileFromAssembly<ImageAsset[]>(assembly, "Images"));



            var stream = LoadStreamFromAssembly(assembly, "NBALife");
            var save = await task;

            // When no save exists or reading it failed, the save holds no root element: start fresh.
            _gameViewModel.Load(stream, save?.RootElement != null ? save : null, DateTime.UtcNow);

            var settings = _gameViewModel.Settings;


            var client = _gameViewModel.Server.Client;
            client.Username = settings.Username;
            client.Password = settings.Password;


            // With no stored username the online action is skipped and play stays local.
            if (!string.IsNullOrEmpty(settings.Username))
            {
                var loginAction = _gameViewModel.Resolver.Lookup<ActionViewModel>("Online");

                if (loginAction != null)
                    await loginAction.Execute();

            }
        }

        public async Task Save()
        {

            // Exceptions are logged, not rethrown, so a failed save never propagates to the
            // caller.
            try
            {
                await _settings.Write(_gameViewModel.Settings.Username + ".save", _gameViewModel.State);
            }
            catch(Exception ex)
            {
                _gameViewModel.Logger.Important("Error saving offline save: " + ex);
            }

        }
           private async Task<GameState> LoadSave()
        {
            
            try
            {

                // Settings are loaded on demand so the username used in the file name is populated
                // before the read.
                if (string.IsNullOrEmpty(_gameViewModel.Settings.Username))
                    await _gameViewModel.Settings.Load();

                return await _settings.Read<GameState>(_gameViewModel.Settings.Username + ".save");
            }
            catch
            { 

                return null;
            }

        }

        private T LoadFileFromAssembly<T>(Assembly assembly, string name)
        {
            // Resource names follow the pattern "WelneRel.Forms.Framework.<name>.json".
            using (var file = assembly.GetManifestResourceStream(string.Format("WelneRel.Forms.Framework.{0}.json", name)))
            {
                using (var streamReader = new StreamReader(file))
                {
                    using (var jsonTextReader = new JsonTextReader(streamReader))
                    {
                        return _serializer.Deserialize<T>(jsonTextReader);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same resource naming as LoadFileFromAssembly, but Json.LoadCompressed returns
        /// the data as a MemoryStream instead of a deserialized object.
        /// </summary>
        private MemoryStream LoadStreamFromAssembly(Assembly assembly, string name)
        {
            return WelneRel.Core.Models.Json.LoadCompressed(assembly, string.Format("WelneRel.Forms.Framework.{0}.json", name));
        }
    }
}
