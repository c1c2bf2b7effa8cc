using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// A user of the started site (README's start): signs in, holds the page as loaded, and posts callbacks
// with the page's form values, as the page's script does.
public class Site
{
    public const string ReminderGrid = "ctl00$ContentPlaceHolder3$GridReminder", MessageGrid = "ctl00$ContentPlaceHolder3$GridMessage";

    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    public string Page { get; private set; }

    // The sample users: 1 Asha, 2 Ben, 3 Chen, 4 Dana, 6 Farid.
    public static async Task<Site> SignIn(int userId)
    {
        Site site = new Site();
        string signIn = await site.http.GetStringAsync("Default.aspx");
        site.Page = await site.Post("Default.aspx", signIn, ("cmbUser", userId.ToString()), ("btnSignIn", "Sign in"));
        return site;
    }

    public Task<string> Get(string url) => http.GetStringAsync(url);

    // target: "__Page" for CallServer, else a grid's name; fields: text boxes as the user has filled them.
    public async Task<string> Callback(string target, string arg, params (string, string)[] fields)
    {
        string answer = await Post("testProjectMainPage_FirstPage.aspx", Page, fields.Concat(new[] { ("__CALLBACKID", target), ("__CALLBACKPARAM", arg) }).ToArray());
        Assert.StartsWith("0|", answer);
        return answer.Substring(2);
    }

    async Task<string> Post(string url, string form, params (string, string)[] fields)
    {
        var values = Regex.Matches(form, "<input type=\"hidden\"[^>]*? name=\"([^\"]*)\"[^>]*? value=\"([^\"]*)\"")
            .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        HttpResponseMessage response = await http.PostAsync(url, new FormUrlEncodedContent(values));
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    // The calendar's form of a date.
    public static string Calendar(DateTime date) => date.ToString("dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);

    public static (string, string) Start(DateTime date) => ("ctl00$ContentPlaceHolder3$txtStart", Calendar(date));
    public static (string, string) End(DateTime date) => ("ctl00$ContentPlaceHolder3$txtEnd", Calendar(date));
}
