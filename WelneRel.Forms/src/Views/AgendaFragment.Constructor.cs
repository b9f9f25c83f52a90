/*
 * Holds the parameterless constructor of the partial AgendaFragment view, a MaskedContentView,
 * which only builds the view's content through InitializeComponent; other parts of the partial
 * class can build on that content once construction returns.
 */
using WelneRel.Core;
using WelneRel.Core.Logging;
using Xamarin.Forms;
using WelneRel.Core.Modules.ClientEngine.Display;
using WelneRel.Core.Interfaces;
using WelneRel.Core.Modules.ClientEngine.UIClient;
using WelneRel.Core.PlayerManager;
using WelneRel.Core.Modules.ClientEngine.List.Dialogs;
using WelneRel.Core.Enums;
using WelneRel.Core.Network.RequestPipeline.ResponseItems;
using WelneRel.Core.Modules.DataManagers.UserDataManager;
using WelneRel.Core.Modules.SettingsManager;
using WelneRel.Core.Modules.DeviceManager;
using WelneRel.Core.Modules.FavoriteListManager;
using WelneRel.Core.Modules.EngineeringManager;
using WelneRel.Core.Serializer;
using WelneRel.Core.Modules.AssetPackageManager;
using WelneRel.Core.Modules.ImageManager;
using WelneRel.Core.Modules.SocketManager.Protocols;
using WelneRel.Core.Types;
using WelneRel.Core.Modules.SocketManager;
using WelneRel.Forms.Xaml;
using WelneRel.Core.Modules.ClientEngine.EngineeringClient;
using WelneRel.Core.Modules.ClientEngine.DataClient;
using WelneRel.Core.Modules.ClientEngine.MarketplaceClient;
using WelneRel.Core.Modules.DataManagers.UserDataManager.DataManager;
using WelneRel.Core.Modules.DataManagers.ListManager;
using WelneRel.Core.Modules.DataManagers.ListManager.Available;
using LocalizeManager = WelneRel.Core.Modules.LocalizeManager.LocalizeManager;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Agenda View, shows Agenda items
    /// </summary>
    public partial class AgendaFragment : MaskedContentView
    {
        /// <summary>
        /// Takes no arguments, so the view can be created from code or XAML without any injected
        /// state.
        /// </summary>
        public AgendaFragment()
        {
            // In Xamarin.Forms partial views, InitializeComponent loads the XAML-defined layout
            // and assigns the named element fields, so any code that touches those elements must
            // run after this call or it will see null fields.
            InitializeComponent();
        }
    }
}
