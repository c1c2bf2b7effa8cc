/*
 * Checks the reminder grid's views and the page's reminder callbacks while signed in as Ben.
 * Callbacks answer with the command name, then Y, N or nauth, and after a successful change the
 * view to redraw, Today. Edit instead gives the form fields in the order Save takes them back. The
 * changing tests each touch their own reminder (6, 7, 8 or a new one), so the view tests keep
 * their expected rows in any order.
 */
using System;
using System.Threading.Tasks;
using Xunit;

// Signed in as Ben (2). Sample reminders: 1 Call the supplier (Ben's, today), 2 Review the budget (Asha's, for Ben,
// today), 3 Sign the lease (Ben's, attended, three days ago), 4 Plan the offsite (Asha's, for Dana), 5 Book the room
// (Ben's, yesterday), 6 Order the chairs, 7 Cancel the trip, 8 Renew the licence (Ben's, tomorrow).
public class ReminderTests
{
    /// <summary>
    /// Today leaves out yesterday's Book the room, Pending drops the attended Sign the lease, and
    /// Attended leaves out the open Call the supplier.
    /// </summary>
    [Theory]
    [InlineData("Today", "Review the budget", "Book the room")]
    [InlineData("Pending", "Book the room", "Sign the lease")]
    [InlineData("Attended", "Sign the lease", "Call the supplier")]
    public async Task ViewsShowTheirReminders(string view, string shown, string notShown)
    {
        string grid = await (await Site.SignIn(2)).Callback(Site.ReminderGrid, view);

        Assert.Contains(shown, grid);
        Assert.DoesNotContain(notShown, grid);
        // Asha's reminder for Dana is in none of Ben's views.
        Assert.DoesNotContain("Plan the offsite", grid);
    }

    [Fact]
    public async Task FilterShowsAttendedRemindersStartingBetweenTheDatesEachTimeItIsAsked()
    {
        Site site = await Site.SignIn(2);
        DateTime now = DateTime.Now;

        // Sign the lease, three days old, falls inside the window from four days back to now but
        // not inside two days back to tomorrow.
        Assert.Contains("Sign the lease", await site.Callback(Site.ReminderGrid, "Filter", Site.Start(now.AddDays(-4)), Site.End(now)));
        // Asked a second time on the same page, the narrower filter still leaves it out.
        for (int time = 0; time < 2; time++)
            Assert.DoesNotContain("Sign the lease", await site.Callback(Site.ReminderGrid, "Filter", Site.Start(now.AddDays(-2)), Site.End(now.AddDays(1))));
    }

    [Fact]
    public async Task SaveWithoutIdAddsAReminder()
    {
        Site site = await Site.SignIn(2);
        string now = Site.Calendar(DateTime.Now);

        // An empty last field, the id, makes Save add a reminder starting and ending now, so it
        // shows under Today.
        Assert.Equal("Save~Y~Today", await site.Callback("__Page", "Save~3~N~" + now + "~" + now + "~Water the plants~"));
        Assert.Contains("Water the plants", await site.Callback(Site.ReminderGrid, "Today"));
    }

    [Fact]
    public async Task EditFillsTheFormAndSaveWithItsIdUpdatesTheReminder()
    {
        Site site = await Site.SignIn(2);
        string[] form = (await site.Callback("__Page", "Edit~6")).Split('~');
        // Edit~6 gives back reminder 6's fields, and its start, form[3], falls tomorrow.
        Assert.Equal(new[] { "Edit", "3", "N", "Order the chairs", "6" }, new[] { form[0], form[1], form[2], form[5], form[6] });
        Assert.Equal(DateTime.Today.AddDays(1).ToString("dd/MM/yyyy"), form[3].Substring(0, 10));

        // Saving with id 6 changes the reminder, and Edit then returns exactly what was saved. The
        // same save with Asha's id 2 gives N.
        Assert.Equal("Save~Y~Today", await site.Callback("__Page", "Save~4~Y~" + form[3] + "~" + form[4] + "~Order the desks~6"));
        Assert.Equal("Edit~4~Y~" + form[3] + "~" + form[4] + "~Order the desks~6", await site.Callback("__Page", "Edit~6"));
        Assert.Equal("Save~N~Today", await site.Callback("__Page", "Save~4~Y~" + form[3] + "~" + form[4] + "~Order the desks~2"));
    }

    [Fact]
    public async Task DeleteRemovesTheReminder()
    {
        Site site = await Site.SignIn(2);

        Assert.Equal("Delete~Y~Today", await site.Callback("__Page", "Delete~7"));
        Assert.DoesNotContain("Cancel the trip", await site.Callback(Site.ReminderGrid, "Pending"));
    }

    [Fact]
    public async Task AttendMarksTheReminderAttended()
    {
        Site site = await Site.SignIn(2);

        Assert.Equal("Attend~Y~Today", await site.Callback("__Page", "Attend~8"));
        Assert.Contains("Renew the licence", await site.Callback(Site.ReminderGrid, "Attended"));
        // Ben cannot attend Asha's reminder for Dana, and the refusal names no view.
        Assert.Equal("Attend~N", await site.Callback("__Page", "Attend~4"));
    }

    [Theory]
    [InlineData("Edit~2")]
    [InlineData("Edit~3")]
    [InlineData("Delete~2")]
    [InlineData("Delete~3")]
    public async Task OnlyTheCreatorChangesAReminderAndOnlyWhileItIsNotAttended(string call)
    {
        // 2 is Asha's and 3 is already attended, so Edit and Delete each give nauth for both.
        Assert.Equal(call.Split('~')[0] + "~nauth", await (await Site.SignIn(2)).Callback("__Page", call));
    }

    [Fact]
    public async Task ChoosingATemplateOpensItsText()
    {
        Site site = await Site.SignIn(2);

        // The template list's script opens frmshowtemplate_welcome.aspx with the chosen tem_id.
        // The page is HTML-decoded first so that encoded quotes still match.
        Assert.Contains("frmOpenNewWindow1('frmshowtemplate_welcome.aspx?tem_id='", System.Net.WebUtility.HtmlDecode(site.Page));
        Assert.Contains("Welcome to the team. Your desk is ready.", await site.Get("frmshowtemplate_welcome.aspx?tem_id=1"));
    }
}
