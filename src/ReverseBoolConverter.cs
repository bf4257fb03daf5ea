/*
 * Negates a bool in both directions; a value that is not a bool throws on the cast.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Othello.Main.Converters
{
    public class ReverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}
