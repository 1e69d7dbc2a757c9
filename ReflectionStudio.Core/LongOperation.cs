using System;
using System.Windows;
using System.Windows.Input;

namespace ReflectionStudio.Core.Helpers
{
    /// <summary>
    /// Shows the wait cursor over the element while the using block runs.
    /// </summary>
    public class LongOperation : IDisposable
    {
        private readonly FrameworkElement element;
        private readonly Cursor cursor;

        public LongOperation(FrameworkElement element, string message) {
            this.element = element;
            cursor = element.Cursor;
            element.Cursor = Cursors.Wait;
        }

        public void Dispose() {
            element.Cursor = cursor;
        }
    }
}
