/*
 * Attached property that lets a binding set a TextBlock's content to a single Inline, replacing
 * whatever inlines the TextBlock held before.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ContentExplorer.Helpers
{
    public static class TextBlockEx
    {
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached("FormattedText",
                typeof(Inline), typeof(TextBlockEx),
                new PropertyMetadata(null, OnFormattedTextChanged));

        public static Inline GetFormattedText(DependencyObject obj)
        {
            return (Inline)obj.GetValue(FormattedTextProperty);
        }

        public static void SetFormattedText(DependencyObject obj, Inline value)
        {
            obj.SetValue(FormattedTextProperty, value);
        }

        /// <summary>
        /// Runs on each change of the property. Objects that are not TextBlocks are ignored, and a
        /// null value just clears the text.
        /// </summary>
        private static void OnFormattedTextChanged(
            DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var tb = o as TextBlock;
            if (tb == null) return;

            var inline = (Inline)e.NewValue;
            // Clearing first keeps at most one inline; setting Run "a" and then Run "b" leaves
            // only "b".
            tb.Inlines.Clear();
            if (inline != null)
                tb.Inlines.Add(inline);
        }
    }
}
