using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Web.UI.WebControls;

// The data access the pages use: SQL built from their table, field and condition texts, run through the
// ADO.NET provider that web.config names under the appSettings key DBProvider.
public class DBEngine
{
    readonly string connectionString;

    public DBEngine(string connectionString)
    {
        this.connectionString = connectionString;
    }

    // Runs a select with its values as the parameters @p0, @p1, ... and gives its rows.
    public DataTable Query(string sql, params object[] values)
    {
        return Run(sql, values, command =>
        {
            DataTable table = new DataTable();
            using (DbDataReader reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        });
    }

    // Runs a statement that changes rows and gives how many it changed.
    int Execute(string sql)
    {
        return Run(sql, new object[0], command => command.ExecuteNonQuery());
    }

    T Run<T>(string sql, object[] values, Func<DbCommand, T> run)
    {
        DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["DBProvider"]);
        using (DbConnection connection = factory.CreateConnection())
        {
            connection.ConnectionString = connectionString;
            connection.Open();
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
            return run(command);
        }
    }

    public DataTable GetDataTable(string table, string fields, string condition)
    {
        return GetDataTable(table, fields, condition, null);
    }

    public DataTable GetDataTable(string table, string fields, string condition, string orderBy)
    {
        return Query("select " + fields + " from " + table + (condition == null ? "" : " where " + condition) + (orderBy == null ? "" : " order by " + orderBy));
    }

    public string[,] GetFieldValue(string table, string fields, string condition, int count)
    {
        return GetFieldValue(table, fields, condition, count, null);
    }

    // The rows as count strings each; no row gives an array of Length 0.
    public string[,] GetFieldValue(string table, string fields, string condition, int count, string orderBy)
    {
        DataTable rows = GetDataTable(table, fields, condition, orderBy);
        string[,] values = new string[rows.Rows.Count, count];
        for (int row = 0; row < rows.Rows.Count; row++)
            for (int column = 0; column < count; column++)
                values[row, column] = rows.Rows[row][column].ToString();
        return values;
    }

    public int SetFieldValue(string table, string assignments, string condition)
    {
        return Execute("update " + table + " set " + assignments + " where " + condition);
    }

    public int InsertFieldValue(string table, string fields, string values)
    {
        return Execute("insert into " + table + " (" + fields + ") values (" + values + ")");
    }

    public int DeleteValue(string table, string condition)
    {
        return Execute("delete from " + table + " where " + condition);
    }

    public void AddDataToDropDownList(string[,] data, DropDownList list)
    {
        AddDataToDropDownList(data, list, false);
    }

    // Column 1 is each choice's text, column 0 its value; withBlank starts the list with an empty choice.
    public void AddDataToDropDownList(string[,] data, DropDownList list, bool withBlank)
    {
        if (withBlank)
            list.Items.Add(new ListItem("", ""));
        for (int row = 0; row < data.GetLength(0); row++)
            list.Items.Add(new ListItem(data[row, 1], data[row, 0]));
    }

    // The ids of the users who report to userId, directly or further down, added to userList (a comma list).
    public string getChildUserNotColleague(string userId, string userList)
    {
        foreach (DataRow child in Query("select user_id from tbl_master_user where user_reportTo = @p0", int.Parse(userId)).Rows)
        {
            string childId = child[0].ToString();
            userList = getChildUserNotColleague(childId, userList == "" ? childId : userList + "," + childId);
        }
        return userList;
    }

    // The current date and time, as text that the SQL takes inside quotes.
    public string GetDate()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
