/*
 * xUnit tests for the HTML parsing in ReviewManager and for phrase counting through Parser with
 * StringSplitter, using inline markup and text so no download happens.
 */
using SelriLia;
using Xunit;

public class Tests
{
    [Fact]
    public void ParsesSearchAndReviewPages()
    {
        // The empty data-asin is skipped, and the repeated first id appears once, in first-seen
        // order.
        Assert.Equal(new[] { "B00000000A", "B00000000B" }, ReviewManager.ParseAsins("<div data-asin=\"B00000000A\"><div data-asin=\"\"><div data-asin=\"B00000000B\"><div data-asin=\"B00000000A\">"));
        // The second review chunk holds only a vote statement, which checks the One rule and the
        // empty defaults for missing fields; the first checks entity decoding in the title and
        // link.
        var r = ReviewManager.ParseReviews("<div data-hook=\"review\"><a data-hook=\"review-title\" href=\"/gp/R1?a&amp;b\"><span>Good &amp; cheap</span></a>"
            + "<i data-hook=\"review-star-rating\"><span>4.0 out of 5 stars</span></i><span data-hook=\"review-body\"><span>Works <b>well</b></span></span>"
            + "<span data-hook=\"helpful-vote-statement\">12 people found this helpful</span><span class=\"a review-comment-total\">3</span></div>"
            + "<div data-hook=\"review\"><span data-hook=\"helpful-vote-statement\">One person found this helpful</span></div>", "B00000000A");
        Assert.Equal(2, r.Count);
        Assert.Equal(new[] { "B00000000A", "Good & cheap", "/gp/R1?a&b", "4.0", "3", "12", "Works well" }, new[] { r[0].ASIN, r[0].Title, r[0].Link, r[0].Rating, r[0].CommentCounts, r[0].HelpfullVotes, r[0].Review });
        Assert.Equal(new[] { "", "", "", "", "1", "" }, new[] { r[1].Title, r[1].Link, r[1].Rating, r[1].CommentCounts, r[1].HelpfullVotes, r[1].Review });
    }

    [Fact]
    public void CountsPhrases()
    {
        var parser = new Parser(new StringSplitter());
        var one = parser.Parse("good phone! good price (good phone)", 1);
        // Punctuation is dropped, so the text yields six words: good phone good price good phone.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { one["good"], one["phone"], one["price"] });
        var two = parser.Parse("good phone! good price (good phone)", 2);
        // Six words give five overlapping pairs, and good phone occurs twice among them.
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { two["good phone"], two["phone good"], two["good price"], two["price good"] });
        // Two words cannot fill a three-word window, so no keys are produced.
        Assert.Empty(parser.Parse("good phone", 3));
    }
}
