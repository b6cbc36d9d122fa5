/*
 * Dialog offering two exports of the owning Main window's results: reviews through
 * Main.ExportToHtml, or the current word counts as a CSV file. It must be shown with a Main
 * instance as its Owner, since both handlers cast Owner to Main, and each handler closes the
 * dialog when it finishes.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace SelriLia
{
    public partial class ExportResults : Window
    {
        public ExportResults()
        {
            InitializeComponent();
        }

        private void Reviews_Click(object sender, RoutedEventArgs e)
        {
            ((Main)Owner).ExportToHtml();
            Close();
        }

        private void Words_Click(object sender, RoutedEventArgs e)
        {
            Main main = (Main)Owner;
            // An empty word list shows an error instead of a save dialog; the window closes in
            // both cases.
            if (main.currentWords.Count > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save Words";
                sfd.Filter = "CSV File (*.csv)|*.csv";
                sfd.DefaultExt = "*.csv";

                if (sfd.ShowDialog(this) == true)
                {
                    // Each entry becomes one line of key, comma, value, e.g. key good phone with
                    // value 2 gives good phone,2; keys are written as they are.
                    File.WriteAllLines(sfd.FileName, main.currentWords.Select(x => x.Key + "," + x.Value));
                    MessageBox.Show("Words saved successfully", "Save Words", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("No Words for export", "No Words", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Close();
        }
    }
}
