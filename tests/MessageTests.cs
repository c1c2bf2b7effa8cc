/*
 * Checks the message grid and the page's message callbacks while signed in as Ben: the grid's
 * views narrowed by the posted start and end boxes, marking messages read, and replying. Page
 * callbacks answer with "~"-joined text whose second field is Y, N, S or M, except a successful
 * reply, which gives the sender's details instead.
 */
using System;
using System.Threading.Tasks;
using Xunit;

// Signed in as Ben (2). Sample messages to Ben: 1 Please send the report. (Asha, two days ago, unread),
// 2 Thanks for the help. (Chen, read), 4 Lunch on Monday? (Dana, yesterday), 5 Can we move the meeting? (Farid);
// 3 The report is on its way. is Ben's to Asha.
public class MessageTests
{
    [Theory]
    [InlineData("inBox", "Thanks for the help.", "The report is on its way.")]
    [InlineData("unRead", "Please send the report.", "Thanks for the help.")]
    [InlineData("filter", "Lunch on Monday?", "Please send the report.")]
    public async Task ViewsShowTheirMessages(string view, string shown, string notShown)
    {
        DateTime now = DateTime.Now;
        // The window runs from 36 hours back to a minute ahead. So filter keeps yesterday's Lunch
        // on Monday? and drops the report request from two days ago, while inBox and unRead split
        // Ben's received messages by read state.
        string grid = await (await Site.SignIn(2)).Callback(Site.MessageGrid, view, Site.Start(now.AddHours(-36)), Site.End(now.AddMinutes(1)));

        Assert.Contains(shown, grid);
        Assert.DoesNotContain(notShown, grid);
    }

    [Fact]
    public async Task ReadMarksTheSelectedMessagesRead()
    {
        Site site = await Site.SignIn(2);

        // read~ with an id list marks those messages, and 4 then shows Attened in the grid's read
        // view. An empty list gives S, and Ben's own sent message 3 gives N.
        Assert.Equal("read~Y", await site.Callback("__Page", "read~4"));
        Assert.Contains("Lunch on Monday?</td><td>Attened", await site.Callback(Site.MessageGrid, "read"));
        Assert.Equal("read~S", await site.Callback("__Page", "read~"));
        Assert.Equal("read~N", await site.Callback("__Page", "read~3"));
    }

    [Fact]
    public async Task ReplyShowsTheSenderAndSendReachesTheSenderAndMarksTheMessageRead()
    {
        Site site = await Site.SignIn(2);

        // A reply takes exactly one message: two ids give M, and Ben's own message 3 can be
        // neither answered nor sent to.
        Assert.Equal("reply~M", await site.Callback("__Page", "reply~1,5"));
        Assert.Equal("reply~N", await site.Callback("__Page", "reply~3"));
        Assert.Equal("send~N", await site.Callback("__Page", "send~3~Tuesday works."));
        // Replying to 5 gives the sender's name, a sent time on the date of an hour ago, the text,
        // then 6, C6 and FARID.
        string[] reply = (await site.Callback("__Page", "reply~5")).Split('~');
        Assert.Equal(new[] { "reply", "Farid", "Can we move the meeting?", "6", "C6", "FARID" }, new[] { reply[0], reply[1], reply[3], reply[4], reply[5], reply[6] });
        Assert.StartsWith(DateTime.Now.AddHours(-1).ToString("dd MMM yyyy ", System.Globalization.CultureInfo.InvariantCulture), reply[2]);

        // Sending marks message 5 read and puts the answer on Farid's page when he signs in.
        Assert.Equal("send~Y", await site.Callback("__Page", "send~5~Tuesday works."));
        Assert.Contains("Can we move the meeting?</td><td>Attened", await site.Callback(Site.MessageGrid, "read"));
        Assert.Contains("Tuesday works.", (await Site.SignIn(6)).Page);
    }
}
