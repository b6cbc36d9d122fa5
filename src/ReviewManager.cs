/*
 * Scrapes product reviews from an Amazon storefront. It downloads the search page for the keyword,
 * pulls product ASINs out of it, then downloads each product's review pages and cuts them into
 * ProductReview records. The Websites enum and the sites array run in parallel, so an enum value's
 * ordinal picks its base URL. Parsing uses regexes on data-hook and class attributes, and a field
 * that isn't found comes back as an empty string instead of failing. Downloads run one after
 * another and block, and cancellation is checked only between page downloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace SelriLia
{
    public class ReviewManager
    {
        /// <summary>
        /// The order must match the sites array: AmazonAU is index 1 and maps to the .com.au
        /// address.
        /// </summary>
        public enum Websites
        {
            AmazonAll, AmazonAU, AmazonIN, AmazonBR, AmazonCA, AmazonCN, AmazonFR, AmazonDE, AmazonUk
        }

        public static string reviewurl = "{site}{ASIN}";
        public static string preview = "{site}/dp/{ASIN}";
        public static string searchurl = "{site}/s?k={keyword}";
        /// <summary>
        /// Placeholders are filled by plain string replacement, and page numbers start at 1.
        /// </summary>
        public static string reviewpageurl = "{site}/product-reviews/{ASIN}?pageNumber={page}";
        public static string[] sites = { "https://www.amazon.com", "https://www.amazon.com.au", "https://www.amazon.in", "https://www.amazon.com.br", "https://www.amazon.ca", "https://www.amazon.cn", "https://www.amazon.fr", "https://www.amazon.de", "https://www.amazon.co.uk" };

        public class ReviewInput
        {
            public string Keyword { get; set; }
            public Websites Website { get; set; }
            public int Pages { get; set; }
        }

        public class ProductReview
        {
            public string ASIN { get; set; }
            public string Title { get; set; }
            public string Link { get; set; }
            public string Rating { get; set; }
            public string CommentCounts { get; set; }
            public string HelpfullVotes { get; set; }
            public string Review { get; set; }
        }

        public static List<ProductReview> GetReviews(ReviewInput input, CancellationToken token)
        {
            List<ProductReview> reviews = new List<ProductReview>();
            string site = sites[(int)input.Website];
            // The keyword is percent-escaped before it is substituted, so spaces or an ampersand
            // in it stay inside the k parameter.
            foreach (string asin in ParseAsins(Download(searchurl.Replace("{site}", site).Replace("{keyword}", Uri.EscapeDataString(input.Keyword)))))
            {
                // The request count is one search plus products times Pages, e.g. 16 ASINs with
                // Pages 2 make 33 downloads.
                for (int page = 1; page <= input.Pages; page++)
                {
                    // Cancellation returns the reviews collected so far instead of throwing; a
                    // download already running is not interrupted.
                    if (token.IsCancellationRequested)
                    {
                        return reviews;
                    }
                    // A failed download throws a WebException out of the whole method, and the
                    // reviews gathered so far are lost.
                    reviews.AddRange(ParseReviews(Download(reviewpageurl.Replace("{site}", site).Replace("{ASIN}", asin).Replace("{page}", page.ToString())), asin));
                }
            }
            return reviews;
        }

        public static List<string> ParseAsins(string html)
        {
            // Only ten-character ids of uppercase letters and digits match, so empty data-asin
            // attributes are skipped; duplicates are dropped, keeping first-seen order.
            return Regex.Matches(html, "data-asin=\"([A-Z0-9]{10})\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
        }

        public static List<ProductReview> ParseReviews(string html, string asin)
        {
            List<ProductReview> reviews = new List<ProductReview>();
            // Splitting on the review marker and skipping the first piece gives one chunk per
            // review, running to the next marker, so each field search stays inside its own
            // review.
            foreach (string part in html.Split(new[] { "data-hook=\"review\"" }, StringSplitOptions.None).Skip(1))
            {
                Match title = Find(part, "data-hook=\"review-title\"");
                string votes = Text(Find(part, "data-hook=\"helpful-vote-statement\""));
                // The link comes from the title tag's own attributes. Rating keeps the first word
                // of the star text, so 4.0 out of 5 stars gives 4.0. The vote text 12 people found
                // this helpful gives 12, and One person found this helpful gives 1.
                reviews.Add(new ProductReview
                {
                    ASIN = asin,
                    Title = Text(title),
                    Link = WebUtility.HtmlDecode(Regex.Match(title.Groups[2].Value, "href=\"([^\"]*)\"").Groups[1].Value),
                    Rating = Text(Find(part, "data-hook=\"review-star-rating\"")).Split(' ')[0],
                    CommentCounts = Text(Find(part, "class=\"[^\"]*review-comment-total[^\"]*\"")),
                    HelpfullVotes = votes.StartsWith("One ") ? "1" : votes.Split(' ')[0],
                    Review = Text(Find(part, "data-hook=\"review-body\""))
                });
            }
            return reviews;
        }

        private static Match Find(string html, string attribute)
        {
            // Finds the first element whose opening tag contains the attribute, with group 1 the
            // tag name, group 2 its attributes and group 3 the body up to the nearest closing tag
            // of the same name. The attribute is spliced in as a regex fragment, which lets
            // callers pass patterns such as the class match.
            return Regex.Match(html, "<(\\w+)([^>]*" + attribute + "[^>]*)>(.*?)</\\1>", RegexOptions.Singleline);
        }

        private static string Text(Match match)
        {
            // Inner tags are stripped before entities are decoded, so an encoded < in the text
            // stays as a literal character; an unsuccessful match yields an empty string.
            return WebUtility.HtmlDecode(Regex.Replace(match.Groups[3].Value, "<[^>]*>", "")).Trim();
        }

        private static string Download(string url)
        {
            // Each download uses a new client that sends a browser-like User-Agent header.
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
                return client.DownloadString(url);
            }
        }
    }
}
