using System;
using System.Globalization;

// Turns dates between the calendar's form (dd/mm/yyyy hh:mm) and the forms the SQL takes.
public class Converter
{
    // "13/12/2026 09:30" with "mm/dd/yyyy hh:mm" gives "12/13/2026 09:30"; text that is not a date comes back as it is.
    public string DateConverter(string date, string format)
    {
        DateTime value;
        if (!DateTime.TryParseExact(date, new[] { "dd/MM/yyyy HH:mm", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            return date;
        return value.ToString(DotNetFormat(format), CultureInfo.InvariantCulture);
    }

    // A date as the database hands it back (DateTime.ToString()) in the calendar's form, "dd/mm/yyyy hh:mm".
    public string DateConverter_d_m_y(string date, string format)
    {
        DateTime value;
        return DateTime.TryParse(date, out value) ? value.ToString(DotNetFormat(format), CultureInfo.InvariantCulture) : date;
    }

    static string DotNetFormat(string format)
    {
        return format.Replace("mm/", "MM/").Replace("hh", "HH");
    }
}
