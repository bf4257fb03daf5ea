/*
 * Round disc view that appears once its disc is in use and animates a flip when its colour
 * changes. Changes to InUse or InitialColor redraw it at once in the initial colour. A DiscColor
 * change runs Turn, which squeezes the disc horizontally and swaps its colour at the midpoint.
 * IsTurning raises a change so the board control can tell when animations are running.
 */
using System;
using Othello.Main.Enum;
using Xamarin.Forms;

namespace Othello.Main.View
{
    public class DiscView : BoxView
    {
        public static readonly BindableProperty InUseProperty = BindableProperty.Create(nameof(InUse), typeof(bool),
            typeof(DiscView), propertyChanged: (disc, old, value) => ((DiscView)disc).Show());

        public static readonly BindableProperty DiscColorProperty = BindableProperty.Create(nameof(DiscColor), typeof(CellStateEnum),
            typeof(DiscView), propertyChanged: (disc, old, value) => ((DiscView)disc).Turn((CellStateEnum)old));

        public static readonly BindableProperty InitialColorProperty = BindableProperty.Create(nameof(InitialColor), typeof(CellStateEnum),
            typeof(DiscView), propertyChanged: (disc, old, value) => ((DiscView)disc).Show());

        bool isTurning;

        public DiscView()
        {
            IsVisible = false;
            // A corner radius of half the shorter side makes the box a circle.
            SizeChanged += (sender, e) => CornerRadius = Math.Min(Width, Height) / 2;
        }

        public bool InUse { get => (bool)GetValue(InUseProperty); set => SetValue(InUseProperty, value); }

        public CellStateEnum DiscColor { get => (CellStateEnum)GetValue(DiscColorProperty); set => SetValue(DiscColorProperty, value); }

        public CellStateEnum InitialColor { get => (CellStateEnum)GetValue(InitialColorProperty); set => SetValue(InitialColorProperty, value); }

        public bool IsTurning { get => isTurning; private set { isTurning = value; OnPropertyChanged(); } }

        void Show()
        {
            IsVisible = InUse;
            Color = ToColor(InitialColor);
        }

        void Turn(CellStateEnum old)
        {
            // A disc that is unused, or had no colour before, is being placed rather than flipped,
            // so it gets no animation.
            if (!InUse || old == CellStateEnum.Empty)
                return;
            IsTurning = true;
            // Runs for 300 ms; IsTurning is cleared only when the animation ends without being
            // cancelled.
            this.Animate(nameof(Turn), step =>
            {
                // ScaleX runs 1 → 0 → 1 as step goes 0 → 0.5 → 1; at 0.25 it is 0.5.
                ScaleX = Math.Abs(1 - 2 * step);
                // The colour changes while the disc is edge-on, which hides the switch.
                if (step >= 0.5)
                    Color = ToColor(DiscColor);
            }, length: 300, finished: (step, cancelled) => IsTurning = cancelled);
        }

        /// <summary>
        /// Every value but White, including Empty, draws black.
        /// </summary>
        static Color ToColor(CellStateEnum color) => color == CellStateEnum.White ? Color.White : Color.Black;
    }
}
