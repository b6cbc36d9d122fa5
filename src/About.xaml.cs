/*
 * Code-behind for the About window, which only loads its XAML layout.
 */
using System.Windows;

namespace SelriLia
{
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
