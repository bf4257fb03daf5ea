/*
 * Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Othello.Main.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameView : ContentView
    {
        public GameView()
        {
            // Builds the controls declared in the XAML, so it must run first.
            InitializeComponent();
        }
    }
}
