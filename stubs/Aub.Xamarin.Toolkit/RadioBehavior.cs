// Stand-in for the maker's toolkit, not served here: only the RadioBehavior that NewGameView uses.
using Xamarin.Forms;

namespace Aub.Xamarin.Toolkit.Behavior
{
    public class RadioBehavior : Behavior<View>
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioBehavior), false, BindingMode.TwoWay);

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        protected override void OnAttachedTo(View view)
        {
            base.OnAttachedTo(view);
            BindingContext = view.BindingContext;
            view.BindingContextChanged += (sender, e) => BindingContext = view.BindingContext;
            view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = true) });
        }
    }
}
