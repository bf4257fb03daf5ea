/*
 * Code-behind for a XAML-compiled content view whose constructor just loads its markup-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Othello.Main.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGameView : ContentView
    {
        public NewGameView()
        {
            // Without this call, the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
