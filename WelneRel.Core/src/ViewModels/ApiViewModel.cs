/*
 * Bindable wrapper that calls a GET endpoint with query parameters and exposes the JSON results as
 * element view models. The game and server are fetched from ServiceContainer when the instance is
 * created, so both must be registered first. Call builds the query string from Parameters, sends
 * it through the server client and assigns Results, which raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    public class ApiViewModel : BasePropertyChanged
    {
        private string _api;
        private bool _isBusy;
        /// <summary>
        /// These field initializers resolve during construction, so a missing registration makes
        /// the constructor throw KeyNotFoundException.
        /// </summary>
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly IServer _server = ServiceContainer.Resolve<IServer>();

        private Dictionary<string, string> _parameters = new Dictionary<string, string>();
        private List<ElementViewModel> _results =  new List<ElementViewModel>(0);

        public ApiViewModel(string api)
        {
            _api = api;
        }

        public void SetApi(string api)
        {
            _api = api;
        }

        public string Api { get { return _api; } }

        public GameViewModel Game { get { return _gameViewModel; } }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public Dictionary<string, string> Parameters { get { return _parameters; } }

        public List<ElementViewModel> Results
        {
            get { return _results; }
            set
            {
                _results = value;
                OnPropertyChanged(nameof(Results));
            }
        }

        /// <summary>
        /// Example: api "items" with a="x y" and b="1" becomes "items?a=x%20y&amp;b=1". Only values
        /// are escaped, and the order follows dictionary enumeration.
        /// </summary>
        public async Task Call()
        {
            var sb = new StringBuilder(_api);

            if(_parameters.Count>0)
            {
                sb.Append('?');
                var first = true;
                foreach(var kvp in _parameters)
                {
                    if(first) first = false;
                    else sb.Append('&');
                    sb.Append(kvp.Key);
                    sb.Append('=');
                    sb.Append(Uri.EscapeDataString(kvp.Value));
                }
            }

            var results = await _server.Client.SendAsync<List<JObject>>(System.Net.Http.HttpMethod.Get, sb.ToString());
            // Assigning through the property rather than the field raises the Results change
            // notification.
            Results = results.Select(j => j.ToViewModel()).ToList();
        }
    }
}
