/*
 * Value converters for WPF bindings. They map a null check to a boolean or a Visibility, a radio
 * button's checked state to a shared string value, and a text plus a search string to a TextBlock
 * with the first match highlighted. The null converters read option letters from a string
 * ConverterParameter. All are one-way except the radio converter, which converts a checked state
 * back to its parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using ContentExplorer.Content.Model;

namespace ContentExplorer.Content.Converters
{
    /// <summary>
    /// Converts a null check of the value into a boolean value
    /// </summary>
    public class NullToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Returns true for a non-null value and false for null; a parameter string that contains
        /// "n" inverts the result. Worked case: invert false and value non-null gives
        /// true != false, which is true; invert true gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var invert = false;

            if (parameter is string str)
            {
                invert = str.Contains("n");
            }

            return (value != null) != invert;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }
 
    public class NullToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Without a parameter, non-null gives Visible and null gives Collapsed. The letter "n"
        /// swaps the two outcomes and "h" uses Hidden instead of Collapsed; for example, "nh" shows
        /// on null and hides on non-null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var invert = false;
            var noVisibilityValue = Visibility.Collapsed;

            if (parameter is string str)
            {
                invert = str.Contains("n");
                noVisibilityValue = str.Contains("h") ? Visibility.Hidden : Visibility.Collapsed;
            }

            return value != null
                ? (invert ? noVisibilityValue : Visibility.Visible)
                : (invert ? Visibility.Visible : noVisibilityValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// https://stackoverflow.com/questions/397556/how-to-bind-radiobuttons-to-an-enum
    /// </summary>
    public class RadioButtonToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both casts throw for a non-string argument; otherwise this is a string equality
            // check, so a null value matches only a null parameter.
            return (string)parameter == (string)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A checked button returns its parameter as the new source value. An unchecked one
            // leaves the source as it is, and any non-bool value throws ArgumentException.
            if (value is bool isChecked)
            {
                return isChecked ? parameter : Binding.DoNothing;
            }
            else throw new ArgumentException();
        }
    }




    /// <summary>
    /// String to highlighted converter.
    /// </summary>
    public class StringToHighlightedTextBlockConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produces. The value  
        /// <see
        ///     cref="F:System.Windows.DependencyProperty.UnsetValue" />
        /// indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value.If the method returns <see langword="null" />, the valid null value is used.A return value of  
        /// <see
        ///     cref="T:System.Windows.DependencyProperty" />
        /// .<see
        ///     cref="F:System.Windows.DependencyProperty.UnsetValue" />
        /// indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> if it is available, or else will use the default value.A return value of  
        /// <see
        ///     cref="T:System.Windows.Data.Binding" />
        /// .<see
        ///     cref="F:System.Windows.Data.Binding.DoNothing" />
        /// indicates that the binding does not transfer the value or use the  
        /// <see
        ///     cref="P:System.Windows.Data.BindingBase.FallbackValue" />
        /// or the default value.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the display text and values[1] is the search text. If either is not a
            // string, the result is null.
            var text = values[0] as string;
            var searchText = values[1] as string;

            if (text == null || searchText == null)
            {
                return null;
            }
            else
            {
                // Only the first match is found, ignoring case. An empty search string matches at
                // index 0, so the whole text ends up in the last run.
                var index = text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase);

                if (index == -1)
                {
                    return new TextBlock
                    {
                        Text = text
                    };
                }
                else
                {
                    // Example: "GoToControl" searched for "control" gives index 4, so before is
                    // "GoTo", match is "Control" and after is "". Only match gets the highlight
                    // brushes.
                    var before = text.Substring(0, index);
                    var match = text.Substring(index, searchText.Length);
                    var after = text.Substring(index + searchText.Length);

                    return new TextBlock
                    {
                        Inlines =
                        {
                            new Run(before),
                            new Run(match)
                            {
                                Background = new SolidColorBrush(Colors.LightGoldenrodYellow),
                                Foreground = new SolidColorBrush(Colors.Black)
                            },
                            new Run(after)
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
