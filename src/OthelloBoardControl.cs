/*
 * Draws the board as an 8×8 grid: one CellView per cell item, followed by one DiscView per disc
 * item, each view bound to its item. A change to either items source rebuilds the whole grid. A
 * tap on a cell runs CellTappedCommand with that cell's item, and IsAnimating stays true while any
 * disc view is turning.
 */
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Othello.Main.View;
using Xamarin.Forms;

namespace Othello.Main.Control
{
    public class OthelloBoardControl : ContentView
    {
        /// <summary>
        /// Setting both sources builds the grid twice, and the first build may run with no discs
        /// yet.
        /// </summary>
        public static readonly BindableProperty CellItemsSourceProperty = BindableProperty.Create(nameof(CellItemsSource),
            typeof(IEnumerable), typeof(OthelloBoardControl), propertyChanged: (board, old, value) => ((OthelloBoardControl)board).Build());

        public static readonly BindableProperty DiscItemsSourceProperty = BindableProperty.Create(nameof(DiscItemsSource),
            typeof(IEnumerable), typeof(OthelloBoardControl), propertyChanged: (board, old, value) => ((OthelloBoardControl)board).Build());

        public static readonly BindableProperty CellTappedCommandProperty =
            BindableProperty.Create(nameof(CellTappedCommand), typeof(ICommand), typeof(OthelloBoardControl));

        public static readonly BindableProperty IsAnimatingProperty =
            BindableProperty.Create(nameof(IsAnimating), typeof(bool), typeof(OthelloBoardControl));

        /// <summary>
        /// The value is copied to the control's own BackgroundColor.
        /// </summary>
        public static readonly BindableProperty BoardBackgroundColorProperty = BindableProperty.Create(nameof(BoardBackgroundColor),
            typeof(Color), typeof(OthelloBoardControl), propertyChanged: (board, old, value) =>
                ((OthelloBoardControl)board).BackgroundColor = (Color)value);

        /// <summary>
        /// With no spacing, cells touch apart from their own margins.
        /// </summary>
        public OthelloBoardControl() => Content = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

        public IEnumerable CellItemsSource { get => (IEnumerable)GetValue(CellItemsSourceProperty); set => SetValue(CellItemsSourceProperty, value); }

        public IEnumerable DiscItemsSource { get => (IEnumerable)GetValue(DiscItemsSourceProperty); set => SetValue(DiscItemsSourceProperty, value); }

        public ICommand CellTappedCommand { get => (ICommand)GetValue(CellTappedCommandProperty); set => SetValue(CellTappedCommandProperty, value); }

        public bool IsAnimating { get => (bool)GetValue(IsAnimatingProperty); set => SetValue(IsAnimatingProperty, value); }

        public Color BoardBackgroundColor { get => (Color)GetValue(BoardBackgroundColorProperty); set => SetValue(BoardBackgroundColorProperty, value); }

        void Build()
        {
            var grid = (Grid)Content;
            // Old cell and disc views are dropped before rebuilding.
            grid.Children.Clear();
            var index = 0;
            // A null source counts as empty.
            foreach (var item in CellItemsSource ?? new object[0])
            {
                var cell = new CellView { BindingContext = item };
                // The command is read at tap time, so a later binding change takes effect and a
                // null command is ignored.
                cell.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => CellTappedCommand?.Execute(item)) });
                // The column is index % 8 and the row is index / 8, both taken before the
                // increment: item 19 goes to column 3, row 2.
                grid.Children.Add(cell, index % 8, index++ / 8);
            }
            foreach (var item in DiscItemsSource ?? new object[0])
            {
                var disc = new DiscView { BindingContext = item };
                // Only IsTurning changes recompute IsAnimating, which is true while any disc view
                // is still turning.
                disc.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(DiscView.IsTurning))
                    IsAnimating = grid.Children.OfType<DiscView>().Any(view => view.IsTurning); };
                // Finds the cell whose Disc is this item; because the cells were added first and
                // in order, that cell's child index is the board index. A disc item that matches
                // no cell makes First throw.
                index = grid.Children.IndexOf(grid.Children.First(cell => (cell as CellView)?.Disc == item));
                // Disc views are added after the cells, so they sit above them in the grid.
                grid.Children.Add(disc, index % 8, index / 8);
            }
        }
    }
}
