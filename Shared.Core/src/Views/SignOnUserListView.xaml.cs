/*
 * Shows saved user IDs as tappable rows inside a sign-on screen and passes the chosen index back
 * to the owning SignOnView. Assigning SavedUsers builds one label plus separator per entry. Each
 * label tap, and the "use different ID" button, run the same command, which starts closing the
 * panel and then forwards the index.
 */
using System.Collections.Generic;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignOnUserListView : ContentView
    {
        List<string> _savedUsers = null;
        ICommand SavedUserClick = null;

        SignOnView _signOnView;

        public SignOnUserListView(SignOnView signonView)
        {
            InitializeComponent();

            this._signOnView = signonView;

            this.SavedUserClick = new Command<int>(OnSavedUserClick);
            this.ButtonUseDifferentID.Command = this.SavedUserClick;
            // -1 sets the button apart from list rows, which send indices 0 to Count-1.
            this.ButtonUseDifferentID.CommandParameter = -1;
        }

        public List<string> SavedUsers
        {
            set
            {
                this._savedUsers = value;
                this.BuildList();
            }
            get
            {
                return this._savedUsers;
            }
        }

        void BuildList()
        {
            // A null or empty list adds no rows.
            if (this._savedUsers == null || this._savedUsers.Count == 0)
            {
                return;
            }

            Color neutralColor = (Color)App.GetResourceValue("NeutralColor");
            Color separatorColor = (Color)App.GetResourceValue("SecondaryColor");

            for (int i = 0; i < this._savedUsers.Count; i++)
            {
                BoxView boxView = new BoxView
                {
                    Color = separatorColor,
                    HorizontalOptions = LayoutOptions.Fill, Margin = new Thickness(20, 0, 20, 0),
                    HeightRequest = 1
                };

                Label label = new Label
                {
                    FontSize = 18,
                    TextColor = neutralColor,
                    BackgroundColor = Color.Transparent,
                    VerticalTextAlignment = TextAlignment.Center,
                    HeightRequest = 50,
                    Margin = new Thickness(20, 0, 20, 0)
                };

                label.Text = this._savedUsers[i];

                this.ScrollSavedUsers.Children.Add(label);
                this.ScrollSavedUsers.Children.Add(boxView);

                // CommandParameter takes the value of i during that pass, so each row reports its
                // own position; the third name sends 2.
                label.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = this.SavedUserClick,
                    CommandParameter = i
                });
            }
        }

        void OnSavedUserClick(int index)
        {
            // This call is not awaited, so the index is forwarded while the closing animation is
            // still running.
            this.OnCloseUserList(null, null);
            this._signOnView.OnSavedUserClick(index);
        }

        async void OnCloseUserList(object sender, System.EventArgs args)
        {
            // Phones slide the view right by its own width; other idioms fade it out, each over
            // 300 ms.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                await this.TranslateTo(this.Width, 0, 300);
            }
            else
            {
                await this.FadeTo(0, 300);
            }

            // The view is hidden only after the animation completes.
            this.IsVisible = false;
        }
    }
}
