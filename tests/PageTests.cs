/*
 * Checks what the first page shows right after Ben signs in: today's reminders that are his or for
 * him, only messages he received, and the filled user, template and hidden user lists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

public class PageTests
{
    [Fact]
    public async Task SignedInPageShowsTheUsersRemindersMessagesUsersAndTemplates()
    {
        string page = (await Site.SignIn(2)).Page;

        Assert.Contains("Call the supplier", page);
        Assert.Contains("Review the budget", page);
        Assert.DoesNotContain("Plan the offsite", page);
        Assert.DoesNotContain("Book the room", page);
        Assert.Contains("Please send the report.", page);
        Assert.DoesNotContain("The report is on its way.", page);
        // Each option reads value:text, and Farid (6) is not among the created-for choices.
        Assert.Equal(new[] { "1:Asha[ASHA]", "2:Ben[BEN]", "3:Chen[CHEN]", "4:Dana[DANA]" }, Options(page, "cmbCreatedFor"));
        Assert.Equal(new[] { ":", "1:Welcome", "2:Ben&#39;s follow-up" }, Options(page, "cmbTemplate"));
        string users = Regex.Match(page, "name=\"ctl00\\$ContentPlaceHolder3\\$hdUserList\" value=\"([^\"]*)\"").Groups[1].Value;
        // Ids 3, 5 and 6 must all be there, and sorting first makes their order irrelevant.
        Assert.Equal(new[] { "3", "5", "6" }, users.Split(',').OrderBy(id => id));
    }

    static string[] Options(string page, string list)
    {
        // Singleline lets .*? cross lines and stop at this list's own </select>, so options of
        // other lists are not picked up.
        string select = Regex.Match(page, "<select name=\"ctl00\\$ContentPlaceHolder3\\$" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(select, "<option value=\"([^\"]*)\">([^<]*)</option>").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToArray();
    }
}
