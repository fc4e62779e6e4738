/*
 * These xUnit tests run ServiceLib against a SQLite file that the constructor rebuilds before
 * every test. The assembly attribute runs the tests one at a time, because all of them share that
 * file and the static SystemCompany.Company. Sql runs raw SQLite text directly, without
 * TSql.Rewrite, to seed and inspect rows. Add goes through ServersRspnSet.add the way the
 * application does.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using COSystemLib;
using Mono.Data.Sqlite;
using ServiceLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh database made from src/Schema.sql, at the file named by the setting Database.
public class ServiceLibTests
{
    /// <summary>
    /// Deleting the file first means no table or row survives from an earlier test. CompanyID is
    /// reset because several tests switch the shared company to 197.
    /// </summary>
    public ServiceLibTests()
    {
        File.Delete(ConfigurationManager.AppSettings["Database"]);
        Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")));
        SystemCompany.Company.CompanyID = 0;
    }

    /// <summary>
    /// Each call opens its own connection. It returns the first column of the first row, or null
    /// when there is none, so callers that call ToString need a row. Several ';'-separated
    /// statements may be passed in one call.
    /// </summary>
    static object Sql(string sql)
    {
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + ConfigurationManager.AppSettings["Database"]))
        {
            connection.Open();
            return new SqliteCommand(sql, connection).ExecuteScalar();
        }
    }

    // Adds an item as the application does and returns its ID; FatherID "0" is "please select", a top item.
    static string Add(string name, string fatherId, string orderId = "1")
    {
        // The arguments give the item the remark "remark", the number "NO-" plus its name and the
        // flow "7". QueriesLeavesByNameOrNumber relies on that number. A result above 0 means rows
        // were written.
        Assert.True(new ServersRspnSet().add(name, "remark", fatherId, orderId, "", "NO-" + name, "7", "0") > 0);
        // This assumes the newest item holds the largest ID. On a fresh file the IDs run 1, 2, 3
        // in the order the items are added.
        return Sql("SELECT max(ServiceRspnID) FROM SR_ServiceResponsibility").ToString();
    }

    static string[] Names(DataTable table)
    {
        return table.Rows.Cast<DataRow>().Select(row => row["ServiceRspnName"].ToString()).ToArray();
    }

    static string Row(string id)
    {
        // The result reads FatherID,LayerID,AncestorID,AncestorName. A NULL in any column makes
        // the whole concatenation NULL, and ToString then fails.
        return Sql("SELECT FatherID || ',' || LayerID || ',' || AncestorID || ',' || AncestorName FROM SR_ServiceResponsibility WHERE ServiceRspnID = " + id).ToString();
    }

    [Fact]
    public void AddSetsLayerPathAndLongName()
    {
        string a = Add("A", "0");
        string a1 = Add("A1", a);
        string a1a = Add("A1a", a1);

        // A top item stores an empty FatherID rather than the "0" passed in, with layer 1 and path
        // |0|. Each child appends its parent's ID to the path and "->Name" to the long name. With
        // A=1 and A1=2, A1a gets "2,3,|0|1|2|,A->A1->A1a".
        Assert.Equal(",1,|0|,A", Row(a));
        Assert.Equal(a + ",2,|0|" + a + "|,A->A1", Row(a1));
        Assert.Equal(a1 + ",3,|0|" + a + "|" + a1 + "|,A->A1->A1a", Row(a1a));
    }

    [Fact]
    public void UpdateChangesItemAndRebuildsLongName()
    {
        string a = Add("A", "0");
        ServersRspnSet set = new ServersRspnSet();
        set.add("A1", "", a, "1", "", "", "", "0");
        string a1 = Sql("SELECT max(ServiceRspnID) FROM SR_ServiceResponsibility").ToString();

        // update takes name, remark, order, ID, number, flow and deleted flag, and leaves FatherID
        // and LayerID as they were. The long name is rebuilt from the parent, becoming "A->B1".
        Assert.True(set.update("B1", "new", "5", long.Parse(a1), "NO-B1", "8", "1") > 0);

        Assert.Equal(a + ",2,|0|" + a + "|,A->B1", Row(a1));
        Assert.Equal("new,5,NO-B1,8,1", Sql("SELECT Remark || ',' || OrderID || ',' || ServiceRspnNo || ',' || FlowID || ',' || Isdel FROM SR_ServiceResponsibility WHERE ServiceRspnID = " + a1));
    }

    [Fact]
    public void ListsItems()
    {
        string a = Add("A", "0");
        string a1 = Add("A1", a);
        Add("B", "0", "2");
        Add("A1a", a1);
        Sql("UPDATE SR_ServiceResponsibility SET StyleID = 3 WHERE ServiceRspnName LIKE 'A1%'; UPDATE SR_ServiceResponsibility SET StyleID = 5 WHERE ServiceRspnName = 'B'");
        ServersRspnSet set = new ServersRspnSet();

        // findAll returns its row count and fills Datatable. The expected order puts each layer
        // before the next: the top items A and B come first.
        Assert.Equal(4, set.findAll());
        Assert.Equal(new[] { "A", "B", "A1", "A1a" }, Names(set.Datatable));
        // Without a style list, each item follows directly after its parent. A list such as "3,
        // 5", with or without spaces, keeps only items whose StyleID is in it.
        Assert.Equal(new[] { "A", "A1", "A1a", "B" }, Names(set.queryAll()));
        Assert.Equal(new[] { "A1", "A1a" }, Names(set.queryAll("3")));
        Assert.Equal(new[] { "B", "A1", "A1a" }, Names(set.queryAll("3, 5")));
        // The condition is appended after AND and refers to the item table as alias A.
        Assert.Equal(new[] { "A1" }, Names(set.Query(" AND A.ServiceRspnName = 'A1'")));
        // Only A1a is on layer 3. findClass then loads just the item with the given ID into
        // Datatable.
        Assert.Equal(1, set.find(" WHERE LayerID = 3 ", "currency"));
        Assert.Equal(1, set.findClass(a1));
        Assert.Equal("A1", set.Datatable.Rows[0]["ServiceRspnName"]);
    }

    [Fact]
    public void FindAppliesListConditionOnlyForCompany197()
    {
        Add("A", "0");
        Add("B", "0");
        ServersRspnSet set = new ServersRspnSet();

        // The "list" mode ignores the condition unless the company is 197, so both rows count at
        // first. Any other mode, such as "other", ignores it even for 197.
        Assert.Equal(2, set.find(" WHERE ServiceRspnName = 'B' ", "list"));
        SystemCompany.Company.CompanyID = 197;
        Assert.Equal(1, set.find(" WHERE ServiceRspnName = 'B' ", "list"));
        Assert.Equal(2, set.find(" WHERE ServiceRspnName = 'B' ", "other"));
    }

    [Fact]
    public void QueriesPrecinctItemsWithTheirAncestors()
    {
        string a = Add("A", "0");
        string a1 = Add("A1", a, "-1");
        string a1a = Add("A1a", a1);
        Add("B", "0");
        Sql("UPDATE SR_ServiceResponsibility SET StyleID = 3; INSERT INTO SR_ServiceResponsibility_Precinct VALUES (" + a1a + ", 9)");
        ServersRspnSet set = new ServersRspnSet();

        // Only A1a is linked to precinct 9, yet its ancestors A and A1 come back too. Style "4"
        // matches nothing, so the result is empty, while "4,3" matches.
        Assert.Equal(new[] { "A", "A1", "A1a" }, Names(set.Query("", 9)));
        Assert.Equal(new[] { "A", "A1", "A1a" }, Names(set.Query("3", 9)));
        Assert.Empty(Names(set.Query("4", 9)));
        Assert.Equal(new[] { "A", "A1", "A1a" }, Names(set.Query("4,3", 9)));
        SystemCompany.Company.CompanyID = 197;
        // For company 197, A1, whose OrderID is -1, is left out while its child A1a stays.
        Assert.Equal(new[] { "A", "A1a" }, Names(set.Query("", 9)));
        Assert.Equal(new[] { "A", "A1a" }, Names(set.Query("3", 9)));
    }

    [Fact]
    public void QueriesLeavesByNameOrNumber()
    {
        string a = Add("A", "0");
        Add("Pipe", a);
        Add("Tap", a);
        Sql("UPDATE SR_ServiceResponsibility SET StyleID = 3 WHERE ServiceRspnName = 'Tap'; UPDATE SR_ServiceResponsibility SET StyleID = 5 WHERE ServiceRspnName = 'Pipe'");
        ServersRspnSet set = new ServersRspnSet();

        // Only items without children are searched, so A never appears. The text matches the name
        // regardless of case ("ta" finds Tap) or the number ("NO-Pi" finds Pipe). An empty or null
        // style list means any style.
        Assert.Equal(new[] { "Pipe", "Tap" }, Names(set.QueryByNameCode("", "")));
        Assert.Equal(new[] { "Tap" }, Names(set.QueryByNameCode("", "ta")));
        Assert.Equal(new[] { "Pipe" }, Names(set.QueryByNameCode(null, "NO-Pi")));
        Assert.Equal(new[] { "Tap" }, Names(set.QueryByNameCode("3", "")));
        Assert.Equal(new[] { "Pipe", "Tap" }, Names(set.QueryByNameCode("3,5", "")));
    }

    [Fact]
    public void TellsLayerLeafAndStyle()
    {
        string a = Add("A", "0");
        string a1 = Add("A1", a, "-1");
        Sql("UPDATE SR_ServiceResponsibility SET StyleID = 3 WHERE ServiceRspnID = " + a1);
        ServersRspnSet set = new ServersRspnSet();

        Assert.Equal(2, set.getLayer(a1));
        // An unknown ID gives layer 0 and an empty style.
        Assert.Equal(0, set.getLayer("99"));
        Assert.False(set.isLeaf(a));
        Assert.True(set.isLeaf(a1));
        Assert.Equal("3", set.GetStyleID(a1));
        Assert.Equal("", set.GetStyleID("99"));
        SystemCompany.Company.CompanyID = 197;
        // For company 197, A counts as a leaf, because its only child A1 has OrderID -1.
        Assert.True(set.isLeaf(a));
    }

    [Fact]
    public void SearchesTopItemsByNameOrLongName()
    {
        string water = Add("Water", "0");
        Add("Pipes", water);
        string power = Add("Power", "0");
        ServersRspnSet set = new ServersRspnSet();

        // Both top items contain "w" or "W" and come back with their ID as Int64 in the first
        // column. The child Pipes is not returned even though its name matches.
        Assert.Equal(new object[] { long.Parse(water), long.Parse(power) }, set.SearchServiceRspn("w").Rows.Cast<DataRow>().Select(row => row[0]).ToArray());
        Assert.Equal(0, set.SearchServiceRspn("Pipes").Rows.Count);
    }

    [Fact]
    public void LinksItemsToSuppliers()
    {
        string a = Add("A", "0");
        // These seed the lookups the link names are read from: supplier 5, house rows 6 and 7, and
        // one parameter value with code "1".
        Sql("INSERT INTO CRM_PurveyCompany VALUES (5, 'Acme'); INSERT INTO CRM_HouseInfo VALUES (6, 'Park', 1), (7, 'North', 2);" +
            "INSERT INTO System_ParamValue VALUES ('60302010', '1', 'Repairs')");
        ServersRspnSet set = new ServersRspnSet();
        // A value that holds T-SQL reaches the table as it is.
        string odd = "it's WITH(NOLOCK) N'x'+'y' update";

        // An empty GroupID is stored as NULL, and the odd text is stored as it was given. Code 1
        // is the one row inserted.
        Assert.Equal(1, set.Add(new Hashtable { { "ServiceRspnID", a }, { "SupplierID", "5" }, { "PrecinctID", "6" }, { "GroupID", "" }, { "CompanyType", odd } }).Code);
        Assert.Equal(1, set.Add(new Hashtable { { "ServiceRspnID", a }, { "SupplierID", "5" } }).Code);
        DataRow row = set.QueryS2S("").Rows[0];
        Assert.Equal(DBNull.Value, row["GroupID"]);
        Assert.Equal(odd, row["CompanyType"]);

        // Edit updates link 1. GroupID 7 reads back as North from CRM_HouseInfo, CompanyType "1"
        // as Repairs, and the blank PrecinctID leaves PrecinctName empty.
        Assert.Equal(1, set.Edit(new Hashtable { { "GroupID", "7" }, { "CompanyType", "1" }, { "PrecinctID", " " } }, 1).Code);
        row = set.QueryS2S(" AND A.ID = 1").Rows[0];
        Assert.Equal("Acme,,North,Repairs,A", string.Join(",", new[] { "SupplierName", "PrecinctName", "GroupName", "CompanyTypeName", "ServiceRspnName" }.Select(c => row[c])));

        // A comma-separated ID list deletes both links, and Code counts the 2 rows removed.
        Assert.Equal(2, set.Del("1, 2").Code);
        Assert.Equal(0, set.QueryS2S("").Rows.Count);
    }

    [Fact]
    public void BuildsTheTree()
    {
        string a = Add("A", "0");
        string a1 = Add("A1", a);
        string a1a = Add("A1a", a1);
        string b = Add("B", "0");
        Sql("UPDATE SR_ServiceResponsibility SET StyleID = 3; UPDATE SR_ServiceResponsibility SET StyleID = 4 WHERE ServiceRspnName = 'B'; INSERT INTO SR_ServiceResponsibility_Precinct VALUES (" + a1 + ", 9)");

        ServersRspnTree tree = new ServersRspnTree();
        Assert.Equal(new[] { "A", "B" }, tree.Root.Childs.Select(item => item.ServiceRspnName));
        Assert.Equal("A1a", tree.findById(a1a).ServiceRspnName);
        Assert.Equal(a1, tree.findParentById(a1a).ServiceRspnID);
        // A top item and an unknown ID both have no parent.
        Assert.Null(tree.findParentById(b));
        Assert.Null(tree.findParentById("99"));

        // The style filter drops B (style 4). With precinct 9, only A1 and its ancestor A remain,
        // so A1a is absent.
        ServersRspnTree styled = new ServersRspnTree("3");
        Assert.NotNull(styled.findById(a1a));
        Assert.Null(styled.findById(b));
        ServersRspnTree precinct = new ServersRspnTree("3", 9);
        Assert.Equal(a1, precinct.findById(a).Childs.Single().ServiceRspnID);
        Assert.Null(precinct.findById(a1a));
        // This constructor uses the find form: the WHERE text and the "currency" mode filter the
        // items, leaving only A.
        ServersRspnTree found = new ServersRspnTree(" WHERE ServiceRspnName <> 'B' ", "currency");
        Assert.Equal(new[] { "A" }, found.Root.Childs.Select(item => item.ServiceRspnName));
    }

    [Fact]
    public void TreeLeavesOutItemsWhoseChainMissesATopItem()
    {
        string a = Add("A", "0");
        Add("A1", a);
        // Item 50 names a father that does not exist, and 51 hangs under 50. Neither can reach a
        // top item.
        Sql("INSERT INTO SR_ServiceResponsibility (ServiceRspnID, ServiceRspnName, FatherID, LayerID) VALUES (50, 'Lost', '99', 2), (51, 'LostChild', '50', 3)");

        ServersRspnTree tree = new ServersRspnTree();
        Assert.NotNull(tree.findById("2"));
        Assert.Null(tree.findById("50"));
        Assert.Null(tree.findById("51"));
    }

    [Fact]
    public void FillsTheDropDown()
    {
        string a = Add("A", "0");
        Add("A1a", Add("A1", a));
        Add("A2", a, "2");

        DropDownList list = new DropDownList();
        new ServersRspn().DepSelect(list, "");
        // Each layer below the top adds "--" to the text, siblings follow their OrderID (A2 with
        // order 2 comes after A1's branch), and the last entry's value is "0". Passing "" selects
        // that last entry.
        Assert.Equal(new[] { "A", "--A1", "----A1a", "--A2", "---请选择---" }, list.Items.Cast<ListItem>().Select(item => item.Text));
        Assert.Equal("0", list.SelectedValue);
    }

    [Fact]
    public void DropDownChoosesAGivenValueOnlyWhenListed()
    {
        string a = Add("A", "0");
        Add("A1", a);

        DropDownList chosen = new DropDownList();
        // With value "2", the list holds A, A1 and the last entry, and A1 is chosen.
        new ServersRspn().DepSelect(chosen, "2");
        Assert.Equal(3, chosen.Items.Count);
        Assert.Equal("2", chosen.SelectedValue);

        DropDownList missing = new DropDownList();
        new ServersRspn().DepSelect(missing, "99");
        // For a value not in the list, no last entry is added. With nothing chosen, the
        // DropDownList reports its first item, A with ID 1.
        Assert.Equal(new[] { "A", "--A1" }, missing.Items.Cast<ListItem>().Select(item => item.Text));
        Assert.Equal("1", missing.SelectedValue);
    }

    [Fact]
    public void BatchesThatNeedSqlServerFailWithSqliteMessage()
    {
        string a = Add("A", "0");
        ServersRspnSet set = new ServersRspnSet();
        StringWriter output = new StringWriter();
        // Standard output is redirected so that the message delete prints through PopMsg can be
        // checked.
        Console.SetOut(output);

        // SQLite rejects delete's SQL, so delete returns 0 or less and prints a message that holds
        // SQLite's "syntax error" text. findA and GetReportSet instead let the SqliteException
        // through, because DataSource.Query does not catch it.
        Assert.True(set.delete(long.Parse(a)) <= 0);
        Assert.StartsWith("处理失败!", output.ToString());
        Assert.Contains("syntax error", output.ToString());
        Assert.Throws<SqliteException>(() => set.findA(a));
        Assert.Throws<SqliteException>(() => set.GetReportSet(long.Parse(a)));
    }
}
