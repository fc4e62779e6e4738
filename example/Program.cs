/*
 * Creates the database from Schema.sql beside the program when the configured file does not exist.
 * It then adds a top item (father "0", order 1), looks up its ID through a freshly built
 * ServersRspnTree, and passes that ID as the father of each further item. Last, it prints the
 * DepSelect entries as value, tab and text.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using Mono.Data.Sqlite;
using ServiceLib;

// Adds the top item named by the first argument and one item under it for each further argument,
// then prints the service-item drop-down list.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Example TOP-ITEM [ITEM-UNDER-IT ...]");
            return 2;
        }
        string database = ConfigurationManager.AppSettings["Database"];
        // The schema runs only for a new file, so an existing database keeps its rows and the new
        // items are added to them.
        if (!File.Exists(database))
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")), connection).ExecuteNonQuery();
            }
        }

        ServersRspnSet set = new ServersRspnSet();
        set.add(args[0], "", "0", "1", "", "", "", "0");
        // The new top item is taken to be the top-level item with the largest Id. Each further
        // item's order is its argument position, counting from 1.
        string topId = new ServersRspnTree().Root.Childs.Max(item => item.Id).ToString();
        for (int i = 1; i < args.Length; i++)
        {
            set.add(args[i], "", topId, i.ToString(), "", "", "", "0");
        }

        DropDownList list = new DropDownList();
        new ServersRspn().DepSelect(list, "");
        foreach (ListItem item in list.Items)
        {
            Console.WriteLine(item.Value + "\t" + item.Text);
        }
        return 0;
    }
}
