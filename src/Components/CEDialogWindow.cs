/*
 * Extends the Visual Studio DialogWindow so a view model can close it and supply header content.
 * Its DialogResult dependency property is bound one-way to the DataContext's DialogResultValue.
 * Changes are forwarded to Window.DialogResult once the window is loaded. Top content presenters
 * get the window's DataContext, and those with neither content nor a content binding show the
 * DataContext itself.
 */
namespace ContentExplorer.Components
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Microsoft.VisualStudio.PlatformUI;

    public class CEDialogWindow : DialogWindow
    {
        public static readonly DependencyProperty CenterContentProperty = DependencyProperty.Register("CenterContent", typeof(FrameworkElement), typeof(CEDialogWindow), new PropertyMetadata(null));
        /// <summary>
        /// Shadows Window.DialogResult by name as a bindable property; its change callback copies
        /// each new value onto the real Window property.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.Register("DialogResult", typeof(bool?), typeof(CEDialogWindow), new PropertyMetadata(DialogResultChanged));

        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // Values that arrive before the window is loaded are not forwarded.
            if (d is Window window && window.IsLoaded)
            {
                window.DialogResult = (bool?)args.NewValue;
            }
        }

        public override void OnApplyTemplate()
        {
            // Detaching first stops a reapplied template from leaving two handlers attached. The
            // direct call then covers presenters added before the template was applied.
            this.TopContentPresenters.CollectionChanged -= this.SetTopContentPresentersContent;
            this.TopContentPresenters.CollectionChanged += this.SetTopContentPresentersContent;
            this.SetTopContentPresentersContent(null, null);

            // Source is the DataContext at template time, so a later DataContext change does not
            // retarget this binding.
            Binding binding = new Binding("DialogResultValue")
            {
                Source = this.DataContext,
                Mode = BindingMode.OneWay
            };
            this.SetBinding(DialogResultProperty, binding);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Removes the collection handler so the presenters collection no longer calls into the
            // closed window.
            this.TopContentPresenters.CollectionChanged -= this.SetTopContentPresentersContent;
            base.OnClosed(e);
        }

        private void SetTopContentPresentersContent(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ContentPresenter contentPresenter in this.TopContentPresenters)
            {
                contentPresenter.DataContext = this.DataContext;

                Binding contentBinding = contentPresenter.GetBindingExpression(
                    ContentPresenter.ContentProperty)?.ParentBinding;

                // A presenter that already has content, or whose Content is bound, keeps it; only
                // empty, unbound ones get the DataContext.
                if (contentPresenter.Content == null && contentBinding == null)
                {
                    contentPresenter.Content = this.DataContext;
                }
            }
        }

        public FrameworkElement CenterContent
        {
            get
            {
                return (FrameworkElement)GetValue(CenterContentProperty);
            }

            set
            {
                SetValue(CenterContentProperty, value);
            }
        }

        public ObservableCollection<ContentPresenter> TopContentPresenters { get; set; } = new ObservableCollection<ContentPresenter>();
    }
}
