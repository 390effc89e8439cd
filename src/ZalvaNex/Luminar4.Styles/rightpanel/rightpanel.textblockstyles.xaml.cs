/*
 * Gives the partial TextBlockStyles class a public constructor whose body is empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace Luminar4.RightPanel.Styles
{
    public partial class TextBlockStyles
    {
        public TextBlockStyles()
        {
        }
    }
}
