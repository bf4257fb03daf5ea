/*
 * Board square view whose colour shows whether it holds the pending move or is a legal move; both
 * properties redraw it whenever they change.
 */
using Xamarin.Forms;

namespace Othello.Main.View
{
    public class CellView : BoxView
    {
        public static readonly BindableProperty IsPlayingProperty = BindableProperty.Create(nameof(IsPlaying), typeof(bool),
            typeof(CellView), propertyChanged: (cell, old, value) => ((CellView)cell).Show());

        public static readonly BindableProperty IsPendingProperty = BindableProperty.Create(nameof(IsPending), typeof(bool),
            typeof(CellView), propertyChanged: (cell, old, value) => ((CellView)cell).Show());

        /// <summary>
        /// Has no change handler; OthelloBoardControl compares it with each disc item to find the
        /// square where that disc goes.
        /// </summary>
        public static readonly BindableProperty DiscProperty =
            BindableProperty.Create(nameof(Disc), typeof(object), typeof(CellView));

        /// <summary>
        /// Leaves a one-unit gap around each square.
        /// </summary>
        public CellView() => Margin = 1;

        public bool IsPlaying { get => (bool)GetValue(IsPlayingProperty); set => SetValue(IsPlayingProperty, value); }

        public bool IsPending { get => (bool)GetValue(IsPendingProperty); set => SetValue(IsPendingProperty, value); }

        public object Disc { get => GetValue(DiscProperty); set => SetValue(DiscProperty, value); }

        /// <summary>
        /// Pending outranks playing, so the just-placed move shows light green even if it is also
        /// marked.
        /// </summary>
        void Show() => Color = IsPending ? Color.LightGreen : IsPlaying ? Color.YellowGreen : Color.Default;
    }
}
