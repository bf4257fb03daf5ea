/*
 * Holds the 8×8 board as 64 disc view models in row-major order (index = row * 8 + column), each
 * wrapped by a cell view model at the same index, and applies the Othello rules to them. Flips
 * finds the discs a move would turn. Mark uses Flips to flag every legal cell for a colour. Play
 * applies one move and Undo reverses it, relying on the flip list that the latest Play stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Othello.Main.Enum;
using static Othello.Main.Enum.CellStateEnum;

namespace Othello.Main.ViewModel
{
    public class BoardViewModel : ViewModelBase
    {
        bool isAnimating;
        /// <summary>
        /// Flip indices of the most recent Play; Undo reverses exactly these, so only the last move
        /// can be taken back.
        /// </summary>
        List<int> lastFlips;

        public BoardViewModel(ICommand cellTappedCommand)
        {
            // Cells and Discs share the same DiscViewModel objects, so Cells[i].Disc is Discs[i].
            Discs = Enumerable.Range(0, 64).Select(i => new DiscViewModel()).ToList();
            Cells = Discs.Select(disc => new CellViewModel(disc)).ToList();
            CellTappedCommand = cellTappedCommand;
            // Starting square: indices 27 and 36 (row 3 column 3, row 4 column 4) are white, 28
            // and 35 black.
            Discs[27].Put(White);
            Discs[36].Put(White);
            Discs[28].Put(Black);
            Discs[35].Put(Black);
        }

        public IList<CellViewModel> Cells { get; }

        public IList<DiscViewModel> Discs { get; }

        public ICommand CellTappedCommand { get; }

        public bool IsAnimating { get => isAnimating; set => Set(ref isAnimating, value); }

        /// <summary>
        /// Empty also maps to Black.
        /// </summary>
        public static CellStateEnum Other(CellStateEnum color) => color == Black ? White : Black;

        public int Count(CellStateEnum color) => Discs.Count(disc => disc.InUse && disc.DiscColor == color);

        /// <summary>
        /// Walks the eight directions from the cell, collecting opponent discs until it reaches a
        /// square that is not the opponent's; the run counts only if it ends on the mover's own
        /// disc. From the opening, Black at 19 (row 2, column 3) going down meets white 27, then
        /// black 35, so 27 is returned. The zero direction stays on the empty cell itself and adds
        /// nothing.
        /// </summary>
        public List<int> Flips(CellViewModel cell, CellStateEnum color)
        {
            var flips = new List<int>();
            var index = Cells.IndexOf(cell);
            // An occupied cell has no flips, so Play must call this before placing its disc.
            if (cell.Disc.InUse)
                return flips;
            for (var dRow = -1; dRow <= 1; dRow++)
                for (var dColumn = -1; dColumn <= 1; dColumn++)
                {
                    var line = new List<int>();
                    int row = index / 8 + dRow, column = index % 8 + dColumn;
                    for (; State(row, column) == Other(color); row += dRow, column += dColumn)
                        line.Add(row * 8 + column);
                    if (line.Count > 0 && State(row, column) == color)
                        flips.AddRange(line);
                }
            return flips;
        }

        public bool Mark(CellStateEnum color)
        {
            foreach (var cell in Cells)
            {
                // Also clears the pending highlight left by the previous move.
                cell.IsPending = false;
                cell.IsPlaying = Flips(cell, color).Count > 0;
            }
            return Cells.Any(cell => cell.IsPlaying);
        }

        public void Play(CellViewModel cell, CellStateEnum color)
        {
            // Computed before Put because Flips returns nothing once the cell is in use.
            lastFlips = Flips(cell, color);
            cell.Disc.Put(color);
            foreach (var index in lastFlips)
                Discs[index].DiscColor = color;
        }

        public void Undo(CellViewModel cell)
        {
            // Hides the placed disc and inverts each recorded flip, restoring its earlier colour.
            cell.Disc.InUse = false;
            foreach (var index in lastFlips)
                Discs[index].DiscColor = Other(Discs[index].DiscColor);
        }

        /// <summary>
        /// Off-board coordinates and unused discs both read as Empty, which ends every direction
        /// walk.
        /// </summary>
        CellStateEnum State(int row, int column) =>
            row < 0 || row > 7 || column < 0 || column > 7 || !Discs[row * 8 + column].InUse
                ? Empty
                : Discs[row * 8 + column].DiscColor;
    }
}
