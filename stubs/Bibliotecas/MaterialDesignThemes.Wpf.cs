// Stands in for MaterialDesignThemes.Wpf (the Material Design theme for WPF, not served here):
// only the elevation (shadow depth) that the windows set on themselves. Without the theme the
// value is kept and has no look of its own.
using System.Windows;

namespace MaterialDesignThemes.Wpf
{
    public enum Elevation
    {
        Dp0, Dp1, Dp2, Dp3, Dp4, Dp5, Dp6, Dp7, Dp8, Dp12, Dp16, Dp24
    }

    public static class ElevationAssist
    {
        public static readonly DependencyProperty ElevationProperty = DependencyProperty.RegisterAttached(
            "Elevation", typeof(Elevation), typeof(ElevationAssist), new FrameworkPropertyMetadata(default(Elevation)));

        public static void SetElevation(DependencyObject element, Elevation value) => element.SetValue(ElevationProperty, value);

        public static Elevation GetElevation(DependencyObject element) => (Elevation)element.GetValue(ElevationProperty);
    }
}
