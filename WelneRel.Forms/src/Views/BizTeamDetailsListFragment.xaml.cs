/*
 * Builds the fragment's view tree in code: four keyed item templates in Resources, theme header
 * values, a back button, and a list with a bordered contact header. InitializeList must run after
 * it, because it uses the _listView and _offeredLabel created here.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The details for an individual business team's fragment.
    /// </summary>
    public partial class BizTeamDetailsListFragment : MaskedContentView
    {
        /// <summary>
        /// Each template's loader keeps the template, the resources and this view as its parent
        /// chain.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            var personalTrainerTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)personalTrainerTemplate).LoadTemplate = new PersonalTrainerTemplateLoader
            {
                parentValues = new object[] { personalTrainerTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("personalTrainerTemplate", personalTrainerTemplate);

            var publicistTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)publicistTemplate).LoadTemplate = new PublicistTemplateLoader
            {
                parentValues = new object[] { publicistTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("publicistTemplate", publicistTemplate);

            var treatmentsTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)treatmentsTemplate).LoadTemplate = new TreatmentsTemplateLoader
            {
                parentValues = new object[] { treatmentsTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("treatmentsTemplate", treatmentsTemplate);

            var stylistTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)stylistTemplate).LoadTemplate = new StylistTemplateLoader
            {
                parentValues = new object[] { stylistTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("stylistTemplate", stylistTemplate);

            SetValue(Theme.TitleProperty, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Deals" }).ProvideValue(null));
            SetValue(Theme.AngleProperty, 0d);
            SetValue(Theme.StartColorProperty, Application.Current.Resources["DealsHeaderStart"]);
            SetValue(Theme.EndColorProperty, Application.Current.Resources["DealsHeaderEnd"]);
            this.SetBinding(Navigate.IsBusyProperty, "IsBusy");
            SetValue(Theme.TutorialIdProperty, "Tutorial-Deals-Details");
            StyleId = "DealsBizTeamDetail";

            var backButton = new WelneRel.Forms.Xaml.Button();
            backButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Deals-Back");
            backButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowRotateProperty, 180d);
            backButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowTranslateYProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 26d }).ProvideValue(null));
            backButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty,
                ((IMarkupExtension<ICommand>)new NavigateExtension { Operation = NavigationOperation.Back })
                    .ProvideValue(CreateValueTarget(WelneRel.Forms.Xaml.Button.CommandProperty, backButton, this)));
            backButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            backButton.SetValue(VisualElement.WidthRequestProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 44d }).ProvideValue(null));

            var backImage = new WelneRel.Forms.Xaml.Image();
            backImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("BackArrow.png"));
            backImage.SetValue(View.MarginProperty, ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(10, 10) }).ProvideValue(null));
            backButton.Children.Add(backImage);
            SetValue(Theme.LeftViewProperty, backButton);

            _listView = new ListView();
            _listView.SetBinding(ListView.ItemsSourceProperty, ((IMarkupExtension<BindingBase>)new ElementExtension { Path = "Elements", Id = "This.Offered" }).ProvideValue(CreateValueTarget(ListView.ItemsSourceProperty, _listView, this)));
            _listView.SeparatorVisibility = SeparatorVisibility.None;
            _listView.BackgroundColor = Color.Transparent;
            _listView.RowHeight = ((IMarkupExtension<int>)new ScaleIntExtension { Value = 50 }).ProvideValue(null);

            var header = new Grid
            {
                Padding = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(15, 10, 15, 5) }).ProvideValue(null),
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            header.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(70) }).ProvideValue(null)
            });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            header.RowDefinitions.Add(new RowDefinition
            {
                Height = ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(100) }).ProvideValue(null)
            });

            var border = new Border();
            Grid.SetColumnSpan(border, 2);
            border.SetValue(Border.BorderRadiusProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 8d }).ProvideValue(null));
            border.SetValue(Border.BorderWidthProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 4d }).ProvideValue(null));
            border.SetValue(VisualElement.HeightRequestProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 100d }).ProvideValue(null));
            border.BorderColor = (Color)Application.Current.Resources["Opacity20"];
            border.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            header.Children.Add(border);

            var icon = new WelneRel.Forms.Xaml.Image();
            icon.SetBinding(Xamarin.Forms.Image.SourceProperty,
                ((IMarkupExtension<BindingBase>)new ElementExtension { Tag = "Icon", Id = "This.Id" })
                    .ProvideValue(CreateValueTarget(Xamarin.Forms.Image.SourceProperty, icon, header, _listView, this)));
            icon.SetValue(VisualElement.WidthRequestProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 53d }).ProvideValue(null));
            icon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            icon.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            header.Children.Add(icon);

            var titleStack = new StackLayout
            {
                Spacing = ((IMarkupExtension<double>)new ScaleExtension { Value = 2d }).ProvideValue(null),
                Margin = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(10, 0, 0, 0) }).ProvideValue(null),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleStack, 1);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty,
                ((IMarkupExtension<BindingBase>)new ElementExtension { Id = "This.Id" })
                    .ProvideValue(CreateValueTarget(Label.TextProperty, nameLabel, titleStack, header, _listView, this)));
            nameLabel.TextColor = (Color)Application.Current.Resources["Gray"];
            nameLabel.FontSize = ((IMarkupExtension<double>)new ScaleExtension { Value = 16d }).ProvideValue(null);
            nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            titleStack.Children.Add(nameLabel);

            _offeredLabel = new MultiLabel();
            _offeredLabel.SetValue(MultiLabel.Value2Property, " ");
            _offeredLabel.SetValue(MultiLabel.Value3Property, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Offered" }).ProvideValue(null));
            _offeredLabel.TextColor = (Color)Application.Current.Resources["Gray"];
            _offeredLabel.SetValue(Label.FontSizeProperty, ((IMarkupExtension<double>)new ScaleExtension { Value = 10d }).ProvideValue(null));
            _offeredLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
            titleStack.Children.Add(_offeredLabel);

            header.Children.Add(titleStack);
            _listView.Header = header;

            _listView.Footer = new BoxView
            {
                HeightRequest = ((IMarkupExtension<double>)new ScaleExtension { Value = 100d }).ProvideValue(null)
            };

            Content = _listView;
        }

        /// <summary>
        /// Pass the target object first, then its containers out to this page, innermost first;
        /// extensions such as ElementExtension receive that chain with the property.
        /// </summary>
        private static IServiceProvider CreateValueTarget(BindableProperty property, params object[] parents)
        {
            var serviceProvider = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            // The target is the first entry of parents, followed by its containers.
            serviceProvider.Add(typeof(IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(parents, property));
            return serviceProvider;
        }
    }
}
