/*
 * Maps a bound value to WPF visibility so an element shows only while the value is non-null;
 * converting back is not supported.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SvgAssetExplorer.Helpers;

public sealed class NullToVisibilityConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Collapsed rather than Hidden, so the element takes no layout space while the value is
        // null.
        return value is null ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
