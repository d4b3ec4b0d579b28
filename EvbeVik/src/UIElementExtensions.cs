using System;
using System.Windows;
using System.Windows.Threading;

namespace EvbeVik
{
    /// <summary>
    /// UIElementの拡張メソッド
    /// </summary>
    internal static class UIElementExtensions
    {
        private static readonly Action EmptyDelegate = delegate { };

        /// <summary>
        /// Lets the dispatcher render pending changes of the element now, so a change shows
        /// before a long call that holds the UI thread.
        /// </summary>
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
