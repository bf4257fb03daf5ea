/*
 * Observable state of one disc: whether it is on the board, its current colour and its placed
 * colour.
 */
using Othello.Main.Enum;

namespace Othello.Main.ViewModel
{
    public class DiscViewModel : ViewModelBase
    {
        bool inUse;
        CellStateEnum discColor, initialColor;

        public bool InUse { get => inUse; set => Set(ref inUse, value); }

        public CellStateEnum DiscColor { get => discColor; set => Set(ref discColor, value); }

        public CellStateEnum InitialColor { get => initialColor; set => Set(ref initialColor, value); }

        public void Put(CellStateEnum color)
        {
            // Colours are set before InUse, so a bound DiscView skips the flip animation.
            InitialColor = DiscColor = color;
            InUse = true;
        }
    }
}
