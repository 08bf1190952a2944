/*
 * Turns the name of a virtual folder into a 16x16 icon image for its tree node. The name is first
 * compared in full with the names of VirtualDirectoryEnum members; the entity and view icons also
 * accept any name that merely contains "Entity" or "View". Unmatched or non-string values yield no
 * image, and converting back throws, so only one-way bindings work.
 */
using ContentExplorer.Content.Constants;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ContentExplorer.Content.Converters
{
    /// <summary>
    /// Image converter.
    /// </summary>
    public class ImageVirtualFolderTypeConverter : IValueConverter
    {
        /// <summary>
        /// Convert specified value to set up node image.
        /// </summary>
        /// <param name="value">Virtual Folder type.
        /// <param name="targetType">Target value type.
        /// <param name="parameter">No used.
        /// <param name="culture">Culture Info.
        /// <returns>Node image.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values become null here and produce no image.
            var iconUri = GetIconUriByType(value as string);

            // An empty URI means no match, so null is returned rather than an image.
            return !string.IsNullOrEmpty(iconUri) ? new BitmapImage(new Uri(iconUri, UriKind.Absolute)) : null;
        }

        /// <summary>
        /// No used method.
        /// </summary>
        /// <param name="value">Virtual Folder type.
        /// <param name="targetType">Target value type.
        /// <param name="parameter">No used.
        /// <param name="culture">Culture Info.
        /// <returns>File type Name.
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding through this converter fails here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Exact matches come first and the two substring tests come last, so a folder literally
        /// named "Tests" or "Database" never reaches them; the order between those last two decides
        /// "EntityViews", which gets the entity icon.
        /// </summary>
        private static string GetIconUriByType(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }

            string iconUri;
            // Enum ToString gives the member name, and the comparison ignores case, so "tests"
            // matches but "Test" does not.
            if (name.Equals(VirtualDirectoryEnum.Tests.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Test_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.RequestHandlers.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/RequestwithPayload_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.Database.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Database_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.Repositories.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Repository_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.ApplicationServices.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ApplicationServiceOK_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.DomainServices.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/DomainType_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.BackgroundProcess.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/BackgroundWorker_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.TaskManager.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/Task_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.Entities.ToString(), StringComparison.OrdinalIgnoreCase) || name.IndexOf("Entity", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/EntityContainer_16x.png";
            }
            else if (name.Equals(VirtualDirectoryEnum.Views.ToString(), StringComparison.OrdinalIgnoreCase) || name.IndexOf("View", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                iconUri = "pack://application:,,,/ContentExplorer;component/Resources/ViewBox_16x.png";
            }
            else
            {
                // An empty string tells Convert to return null.
                iconUri = string.Empty;
            }

            return iconUri;
        }
    }
}
