/*
 * Turns a file path bound to a tree node into a 16x16 icon image. The whole path is first searched
 * for keywords in a fixed priority order, and only when none matches is the extension checked. A
 * null path or one with no match yields no image, and converting back throws, so the converter
 * only works in one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ContentExplorer.Content.Converters
{
    /// <summary>
    /// Image converter.
    /// </summary>
    public class ImageFileTypeConverter : IValueConverter
    {
        /// <summary>
        /// Convert specified value to set up node image.
        /// </summary>
        /// <param name="value">Value.
        /// <param name="targetType">Target value type.
        /// <param name="parameter">No used.
        /// <param name="culture">Culture Info.
        /// <returns>Node image.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null here, which ends in a null image.
            var iconUri = GetIconUriByEntity(value as string);

            // An empty URI means no icon matched, so null is returned instead of building a
            // BitmapImage from an empty string.
            return !string.IsNullOrEmpty(iconUri) ? new BitmapImage(new Uri(iconUri, UriKind.Absolute)) : null;
        }

        /// <summary>
        /// No used method.
        /// </summary>
        /// <param name="value">Value.
        /// <param name="targetType">Target value type.
        /// <param name="parameter">No used.
        /// <param name="culture">Culture Info.
        /// <returns>File type Name.
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter fails here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fallback lookup by extension, compared without regard to case, so "Page.XAML" gets the
        /// WPF page icon; any other extension, such as ".json", gives an empty string.
        /// </summary>
        private static string GetIconUriByExtension(string path)
        {
            if (path == null)
            {
                // An empty string, not null, tells Convert that no icon applies.
                return string.Empty;
            }

            string iconUri;
            if (path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ProjectXML_16x.png";
            }
            else if (path.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/CSFile_16x.png";
            }
            else if (path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/WPFPage_16x.png";
            }
            else
            {
                iconUri = string.Empty;
            }

            return iconUri;
        }

        /// <summary>
        /// Keywords are matched as substrings anywhere in the path, folder names included, and the
        /// first match wins. For example "Orders/UserEntityValidator.cs" gets the entity icon,
        /// because "Entity" is tested before "Validator".
        /// </summary>
        private static string GetIconUriByEntity(string path)
        {
            if (path == null)
            {
                // Passing null on leads straight to an empty string from the extension lookup.
                return GetIconUriByExtension(path);
            }

            string iconUri;
            if (path.IndexOf("Entity", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/EntityContainer_16x.png";
            }
            else if (path.IndexOf("Enumeration", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/EnumItem_16x.png";
            }
            else if (path.IndexOf("TextSearchFilter", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/SearchAndApps_16x.png";
            }
            else if (path.IndexOf("Filter", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Filter_16x.png";
            }
            else if (path.IndexOf("FormattedText", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/TextElement_16x.png";
            }
            else if (path.IndexOf("RegisterView", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Register views and card views share the same view icon.
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ViewBox_16x.png";
            }
            else if (path.IndexOf("CardView", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ViewBox_16x.png";
            }
            else if (path.IndexOf("CalculatedProperties", StringComparison.OrdinalIgnoreCase) >= 0 ||
                     path.IndexOf("CalculatedProperty", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Property_16x.png";
            }
            else if (path.IndexOf("CrudExtension", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ExtensionMethod_16x.png";
            }
            else if (path.IndexOf("OrderOption", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/OrderDown_16x.png";
            }
            else if (path.IndexOf("Validator", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ValidatedScript_16x.png";
            }
            else if (path.IndexOf("DialogView", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/DialogFile_16x.png";
            }
            else if (path.IndexOf("Tests", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/TestJob_16x.png";
            }
            else
            {
                // With no keyword present the extension decides; "Models/Order.cs" gets the C#
                // file icon.
                iconUri = GetIconUriByExtension(path);
            }

            return iconUri;
        }
    }
}
