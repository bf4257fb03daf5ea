/*
 * Backs the board view's XAML layout, which is built when an instance is constructed.
 */
using Xamarin.Forms.Xaml;

namespace Othello.Main.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardView
    {
        public BoardView()
        {
            InitializeComponent();
        }
    }
}
