/*
 * Builds an olive page entirely in code: a prompt label, a text entry with the chat keyboard and a
 * maroon Ok button, stacked vertically.
 */
using Xamarin.Forms;

namespace WelneRel.Forms
{
    public class EntryPage : ContentPage
    {
        private Entry _entry;
        private Button _button;

        public EntryPage()
        {
            BackgroundColor = Color.Olive;
            _entry = new Entry() { Keyboard = Keyboard.Chat };
            _button = new Button {Text = "Ok", BackgroundColor = Color.Maroon};

            // StackLayout shows its children top to bottom in the order they are added.
            var stackLayout = new StackLayout();
            stackLayout.Children.Add(new Label {Text = "Enter a text:"});
            stackLayout.Children.Add(_entry);
            stackLayout.Children.Add(_button);

            this.Content = stackLayout;

            _button.Clicked += (sender, e) => { };
            _entry.TextChanged += (sender, e) => { };
        }
    }
}
