using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// The base of the screens: the host creates a screen, hands it its parameters through SetUp and shows it.
    /// </summary>
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater) {
        }
    }
}
