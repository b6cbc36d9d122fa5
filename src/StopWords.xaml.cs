/*
 * Edits the stop word list as raw text tied to the user setting; Save stores whatever was typed,
 * including an empty list, then closes the window.
 */
using System.Windows;

namespace SelriLia
{
    public partial class StopWords : Window
    {
        public StopWords()
        {
            InitializeComponent();
            words.Text = Properties.Settings.Default.StopWords;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.StopWords = words.Text;
            Properties.Settings.Default.Save();
            Close();
        }
    }
}
