/*
 * Gives the partial ButtonStyles class a public constructor whose body is empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace Luminar4.RightPanel.Styles
{
    public partial class ButtonStyles
    {
        public ButtonStyles()
        {
        }
    }
}
