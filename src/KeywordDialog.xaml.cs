/*
 * Search dialog that collects a keyword and a target site and hands back a
 * ReviewManager.ReviewInput through the public _reviewInput field when it closes with a true
 * DialogResult.
 */
using System;
using System.Windows;

namespace SelriLia
{
    public partial class KeywordDialog : Window
    {
        public ReviewManager.ReviewInput _reviewInput;

        public KeywordDialog()
        {
            InitializeComponent();
            // The site list holds every Websites member in declaration order, so the first one,
            // AmazonAll, is preselected.
            website.ItemsSource = Enum.GetValues(typeof(ReviewManager.Websites));
            website.SelectedIndex = 0;
        }

        private void Find_Click(object sender, RoutedEventArgs e)
        {
            if (keyword.Text.Trim() == "")
            {
                MessageBox.Show("Please enter a keyword", "No Keyword", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Pages comes from the stored setting, not from the dialog, and the keyword is
                // stored untrimmed even though the emptiness check uses the trimmed text.
                _reviewInput = new ReviewManager.ReviewInput { Keyword = keyword.Text, Website = (ReviewManager.Websites)website.SelectedItem, Pages = Properties.Settings.Default.Pages };
                DialogResult = true;
            }
        }
    }
}
