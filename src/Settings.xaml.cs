/*
 * Window for editing the stored page count for each product; the text box is filled from the saved
 * setting and written back only if it is valid.
 */
using System.Windows;

namespace SelriLia
{
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
            pages.Text = Properties.Settings.Default.Pages.ToString();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            int _pages;
            // Accepts only whole numbers of 1 or more; 0, -2 or 1.5 show an error and leave the
            // window open with the setting unchanged.
            if (int.TryParse(pages.Text, out _pages) && _pages >= 1)
            {
                Properties.Settings.Default.Pages = _pages;
                // Save persists the user-scoped value beyond this session.
                Properties.Settings.Default.Save();
                Close();
            }
            else
            {
                MessageBox.Show("Pages must be a whole number of at least 1", "Settings", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
