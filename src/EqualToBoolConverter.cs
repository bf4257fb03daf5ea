/*
 * One-way converters that yield true when the bound value equals the converter parameter; the
 * three subclasses add nothing but their names.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Othello.Main.Converters
{
    public class EqualToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Equals(value, parameter);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    public class GameStateToBoolConverter : EqualToBoolConverter { }

    public class CellStateToBoolConverter : EqualToBoolConverter { }

    public class PlayerModeToBoolConverter : EqualToBoolConverter { }
}
