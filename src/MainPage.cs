/*
 * Shows the new-game view first and switches to the game view when a game starts.
 */
using Othello.Main.ViewModel;
using Xamarin.Forms;

namespace Othello.Main.View
{
    public class MainPage : ContentPage
    {
        public MainPage()
        {
            BindingContext = new GameViewModel(() => Content = new GameView());
            Content = new NewGameView();
        }
    }
}
