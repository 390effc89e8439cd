/*
 * Gives this namespace's partial ButtonStyles class a public constructor with an empty body.
 */
using System.Windows;
using System.Windows.Controls;

namespace Luminar4.Styles.Tools
{
    public partial class ButtonStyles
    {
        public ButtonStyles()
        {
        }
    }
}
