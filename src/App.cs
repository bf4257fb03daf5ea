/*
 * Registers three converters as application resources, then shows the main page.
 */
using Othello.Main.Converters;
using Othello.Main.View;
using Xamarin.Forms;

namespace Othello.Main
{
    public class App : Application
    {
        public App()
        {
            // Each resource key is the converter's class name.
            Resources.Add(nameof(GameStateToBoolConverter), new GameStateToBoolConverter());
            Resources.Add(nameof(CellStateToBoolConverter), new CellStateToBoolConverter());
            Resources.Add(nameof(ReverseBoolConverter), new ReverseBoolConverter());
            MainPage = new MainPage();
        }
    }
}
