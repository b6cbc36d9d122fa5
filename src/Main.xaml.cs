/*
 * Drives the main window of a review search tool: a keyword dialog collects search input, a
 * background worker fetches product reviews into one grid, and a word-frequency pass over those
 * reviews fills a second grid. Both grids are bound to observable collections, so handlers change
 * the data only by editing those collections. Search input, dialogs and export windows are shared
 * through Globals; the worker and link handlers read the keyword dialog's input after it closes.
 * Other handlers open modal dialogs, export data, copy text, or control the status label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;

namespace SelriLia
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Main : Window
    {
        /// <summary>
        /// Bound to reviewsgrid in the constructor; only the worker's completion handler refills
        /// it, and it is the source for HTML export and word statistics.
        /// </summary>
        ObservableCollection<ReviewManager.ProductReview> productReviews = new ObservableCollection<ReviewManager.ProductReview>();
        /// <summary>
        /// Bound to wordsgrid; each entry pairs a word with its count after the minimum-occurrence
        /// filter.
        /// </summary>
        public ObservableCollection<KeyValue> currentWords = new ObservableCollection<KeyValue>();
        /// <summary>
        /// Replaced at the start of every search, so Stop_Click cancels whichever search started
        /// last.
        /// </summary>
        CancellationTokenSource cancellationToken = new CancellationTokenSource();
        /// <summary>
        /// A single worker is reused for every search; findrev_Click checks IsBusy before starting
        /// it again.
        /// </summary>
        BackgroundWorker backgroundWorker = new BackgroundWorker();

        public Main()
        {
            // The grids get their sources and the worker gets its handlers here, once per window.
            InitializeComponent();
            reviewsgrid.ItemsSource = productReviews;
            wordsgrid.ItemsSource = currentWords;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        }

        #region Background search
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A fresh source is needed because a cancelled source stays cancelled and would stop
            // every later search at once.
            cancellationToken = new CancellationTokenSource();
            // The returned list becomes e.Result, which RunWorkerCompleted casts back to List of
            // ProductReview.
            e.Result = ReviewManager.GetReviews(Globals.KeywordDialog._reviewInput, cancellationToken.Token);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler runs on the UI thread, so the bound collection can be changed here; on
            // error the previous results stay in the grid.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Find Reviews", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Items are added one at a time because the grid is bound to this collection
                // instance, and replacing it would break the binding.
                productReviews.Clear();
                foreach (var item in (List<ReviewManager.ProductReview>)e.Result)
                {
                    productReviews.Add(item);
                }
                txtstatus.Content = productReviews.Count + " reviews found";
                txtstatus.Visibility = Visibility.Visible;
            }
        }
        #endregion
        #region Export review to HTML
        /// <summary>
        /// Export /Save reviews to HTML
        /// <para>datagrid contents</para> 
        /// </summary>
        public void ExportToHtml()
        {
           // The template sits beside the executable and must contain a {rows} placeholder; it is
           // read before the review count is checked.
           string TempStr = File.ReadAllText(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\ReviewTemplate.html");

            if(productReviews.Count>0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save Product Reviews";
                sfd.Filter = "Html File (*.htm)|*.htm";
                sfd.DefaultExt = "*.htm";

                if (sfd.ShowDialog(this) == true)
                {
                    string sfilename = sfd.FileName;
                    string Rows = "";
                    foreach (var item in productReviews)
                    {
                        // Each review becomes one table row, and every cell is HTML-encoded, so a
                        // title such as A&B is written as A&amp;B.
                        Rows += "<tr><td>" + HtmlText(item.ASIN) + "</td><td>" + HtmlText(item.Title) + "</td><td>" + HtmlText(item.Rating) + "</td><td>" + HtmlText(item.CommentCounts) + "</td><td>" + HtmlText(item.HelpfullVotes) + "</td><td>" + HtmlText(item.Review) + "</td></tr>";
                    }
                    TempStr = TempStr.Replace("{rows}",Rows);

                    File.WriteAllText(sfilename, TempStr);
                    // Opens the saved file with the program the system associates with .htm files.
                    Process.Start(new ProcessStartInfo(sfilename));
                    MessageBox.Show("Reviews saved successfully", "Save Reviews", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("No Reviews for export", "No Reviews", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private static string HtmlText(object value)
        {
            // Convert.ToString turns a null value into an empty string, so a missing field gives
            // an empty cell.
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Use for product overview and on click show AMAZON Review page
        /// </summary>
 
        private void DG_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The link's NavigateUri holds the value substituted for {ASIN} below.
            Hyperlink link = (Hyperlink)e.OriginalSource;
            string _site = "";
            // Chooses the marketplace base address from the website picked in the last keyword
            // dialog; a value not listed leaves _site empty.
            switch (Globals.KeywordDialog._reviewInput.Website)
            {
                case ReviewManager.Websites.AmazonAll:
                    _site = "https://www.amazon.com";
                    break;
                case ReviewManager.Websites.AmazonAU:
                    _site = "https://www.amazon.com.au";
                    break;
                case ReviewManager.Websites.AmazonIN:
                    _site = "https://www.amazon.in";
                    break;
                case ReviewManager.Websites.AmazonBR:
                    _site = "https://www.amazon.com.br";
                    break;
                case ReviewManager.Websites.AmazonCA:
                    _site = "https://www.amazon.ca";
                    break;
                case ReviewManager.Websites.AmazonCN:
                    _site = "https://www.amazon.cn";
                    break;
                case ReviewManager.Websites.AmazonFR:
                    _site = "https://www.amazon.fr";
                    break;
                case ReviewManager.Websites.AmazonDE:
                    _site = "https://www.amazon.de";
                    break;
                case ReviewManager.Websites.AmazonUk:
                    _site = "https://www.amazon.co.uk";
                    break;
            }
            // A relative address starting with "/" is filled into the review URL template; any
            // other value uses the preview template.
            if (link.NavigateUri.ToString().StartsWith("/"))
                Process.Start(ReviewManager.reviewurl.Replace("{site}", _site).Replace("{ASIN}", link.NavigateUri.ToString()));
            else
                Process.Start(ReviewManager.preview.Replace("{site}", _site).Replace("{ASIN}", link.NavigateUri.ToString()));
        }
        #endregion
        #region Open About window
        private void Hyperlink_Click(object sender, MouseButtonEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            // Each open creates a new About window kept in Globals; setting Owner ties it to this
            // window, and ShowDialog blocks until it closes.
            Globals.About = new About();
            Globals.About.Owner = this;
            Globals.About.ShowDialog();
        
        }
        #endregion
        #region Open Help File
        private void help_Click(object sender, MouseButtonEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://www.youtube.com/watch?v=aM5G1AWTDzs&t=76s"));
        }
        #endregion
        #region Open Setting Dialog
        private void settings_Click(object sender, MouseButtonEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            // Settings are edited in a new modal dialog; word statistics later read the saved
            // StopWords setting.
            Globals.Settings = new Settings();
            Globals.Settings.Owner = this;
            Globals.Settings.ShowDialog();
        }
        #endregion
        #region Open Stopwords screen
        private void stopwords_Click(object sender, MouseEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            Globals.StopWords = new StopWords();
            Globals.StopWords.Owner = this;
            Globals.StopWords.ShowDialog();
        }
        #endregion
        #region Exit handler & Exit Button Handler
        /// <summary>
        /// Cancelling the event keeps the window open when the user answers No.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to exit?", "Exit SelriLia", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        private void Exit_Click(object sender, MouseButtonEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to exit?", "Exit SelriLia", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Ends the process directly rather than closing the window through the normal
                // close path.
                Environment.Exit(0);
            }
        }
        #endregion
        #region Generate Words Array
        private void GenerateWordStates_Click(object sender, MouseEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            if (productReviews.Count > 0)
            {

                // The stored list is one word per line; for example "the\r\nand" becomes
                // "the,and", and all spaces are removed.
                string _stopWords = SelriLia.Properties.Settings.Default.StopWords.Replace("\r\n", ",").Replace(" ", "");

                // Both combo box values must read as integers; minocc sets the lowest count kept
                // and numword is passed to the parser.
                int _min = Convert.ToInt32(minocc.SelectionBoxItem);
                int _num = Convert.ToInt32(numword.SelectionBoxItem);
                string _reviews = "";
                if (stopword.IsChecked == true)
                {
                    List<string> temp = (from x in productReviews
                                         select x.Review).ToList<string>();
                    // All reviews are joined, then split on single spaces, so stop words are
                    // matched against whole space-separated tokens.
                    List<string> _r = string.Join(" ", temp).Split(' ').ToList<string>();
                    List<string> _sw = _stopWords.Split(',').ToList<string>();
                    // List.Contains matches exactly and is case-sensitive, so "The" is kept when
                    // only "the" is a stop word.
                    List<string> _f = _r.Where(x => !_sw.Contains(x)).ToList<string>();

                    _reviews = string.Join(" ", _f);

                }
                else
                {
                    _reviews = string.Join(" ", (from x in productReviews
                                                 select x.Review));
                }
                Parser parser = new Parser(new StringSplitter());
                // The regex deletes digits and the characters ; < . * ? > ' " / , _ & # ^ @ before
                // parsing, which also strips the inside of HTML tags only character by character.
                var sValues = parser.Parse(Regex.Replace(_reviews, "[;<.*?>*'\"/,_&#^@0-9]", string.Empty), _num);
                currentWords.Clear();
                // Highest counts come first; with a minimum of 3, a word counted twice is skipped
                // and one counted 3 times is kept.
                foreach (var val in sValues.OrderByDescending(key => key.Value))
                {
                    if (val.Value >= _min)
                    {
                        currentWords.Add(new KeyValue(val.Key, val.Value));
                    }

                }

            }
            else
            {
                MessageBox.Show("No reviews found", "No Reviews", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region Clear Words grid
        private void clearWords_Click(object sender, MouseEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            if (currentWords.Count > 0)
            {
                // Words are cleared only on Yes, but the status text is emptied either way.
                if (MessageBox.Show("Are you sure you want to clear all Words?", "Clear Words", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    currentWords.Clear();
                }
                txtstatus.Content = "";
            }
            else
            {
                MessageBox.Show("No words found for clear", "No Words", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        #endregion
        #region Tab changed
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
        #region Cancel Background Thread
        private void Stop_Click(object sender, MouseEventArgs e)
        {
            // Signals the token held by the current search; what GetReviews does on cancellation
            // decides how the search ends.
            cancellationToken.Cancel();
        }
        #endregion
        #region click on row copy Review 
        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender is the row clicked, and its Item is the review bound to that row.
            Clipboard.SetText((((DataGridRow)sender).Item as ReviewManager.ProductReview).Review);
            txtstatus.Content = "Review copied to clipboard";

            // Sleeping here blocks the UI thread for a second before the status label is shown.
            Thread.Sleep(1000);
            txtstatus.Visibility = Visibility.Visible;

        }
        #endregion

        private void findrev_Click(object sender, MouseButtonEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            // Blocking a new search while one runs also keeps Globals.KeywordDialog from being
            // replaced while DoWork reads its input.
            if (backgroundWorker.IsBusy)
            {
                MessageBox.Show("Search is still running", "Find Reviews", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Globals.KeywordDialog = new KeywordDialog();
            Globals.KeywordDialog.Owner = this;
            // The search starts only when the dialog returns true.
            if (Globals.KeywordDialog.ShowDialog() == true)
            { backgroundWorker.RunWorkerAsync(); }
        }
        /// <summary>
        /// Export Fucntions per window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save_Click(object sender, MouseButtonEventArgs e)
        {
            txtstatus.Visibility = Visibility.Hidden;
            // Tab 0 holds reviews and tab 1 holds words; export opens only when the selected tab
            // has data, otherwise every path ends in the error message.
            if (tabctrl.IsLoaded && tabctrl.SelectedIndex == 0)
            {
                if (productReviews.Count > 0)
                {
                    Globals.ExportResults = new ExportResults();
                    Globals.ExportResults.Owner = this;
                    Globals.ExportResults.ShowDialog();
                    return;
                }
            }
            if (tabctrl.IsLoaded && tabctrl.SelectedIndex == 1)
            {
                if (currentWords.Count > 0)
                {
                    Globals.ExportResults = new ExportResults();
                    Globals.ExportResults.Owner = this;
                    Globals.ExportResults.ShowDialog();
                    return;
                }
            }
            MessageBox.Show("No reviews or words found for export", "No Review/Words", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the border hides the status label, matching what most other actions do
            // first.
            txtstatus.Visibility = Visibility.Hidden;
        }
    }
}
