/*
 * Reads and changes a tree of service items in SR_ServiceResponsibility. Each row points to its
 * parent through FatherID and carries LayerID, OrderID, an AncestorID path and an AncestorName
 * chain; a separate table links items to suppliers. Most reads return a DataTable filled by
 * DataSource.Query. findAll, find and findClass go through the inherited submit instead, and
 * ServersRspnTree reads the rows from the first two out of Datatable. add and update write through
 * the shared Parameters list and rebuild the path columns in the same batch, while style filters
 * share StyleParameters.
 */
#region Using directives
using System;
using System.Web.Services;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using COSystemLib.Base;
using COSystemLib;
using COSystemLib.Ado;
#endregion
namespace ServiceLib
{
	public class ServersRspnSet : BusinessBase
	{
		#region Methods

		public ServersRspnSet() : base("SR_ServiceResponsibility")
		{
		}

        /// <summary>
        /// 树状结构查询（根据当前的ServiceRspnID向下找到所有子节点）
        /// </summary>
        /// <param name="ServiceRspnID">当前ServiceRspnID</param>
        /// <returns></returns>
        public DataTable findA(string ServiceRspnID)
        { 
            // Walks the subtree under @ServiceRspnID depth first, with #stack as an explicit stack
            // of (node, level) pairs. While a node sits at the current level, one is taken, copied
            // into #FileList with that level, removed, and its children are pushed at level+1; if
            // any were pushed the walk descends. When a level is empty it climbs back, ending at
            // -1. Example: start A with children B and C, and B with child D, gives A at 0, B and
            // C at 1 and D at 2, so LayerID here is depth from the start node, not the stored
            // LayerID.
            String strSQL = " DECLARE @lvl smallint          --层次关系\r\n            DECLARE @c_ID int\r\n                DECLARE @title varchar(250)    --标题 \r\n                 DECLARE @Child_node varchar(50) \r\n\r\n               select @Child_node=@ServiceRspnID\r\n\r\n\r\n        \r\n                CREATE TABLE #stack (Child_node varchar(50),Lvl smallint)\r\n\r\n            \r\n              CREATE TABLE #FileList(\r\n                LayerID smallint, \r\n                FatherID varchar(250), \r\n                ServiceRspnID int, \r\n                ServiceRspnName varchar(250)  \r\n                ) \r\n\r\n                --initial \r\n                INSERT INTO #stack VALUES(@Child_node,0) \r\n                 \r\n                SELECT @Lvl = 0 \r\n\r\n                --main loop \r\n                WHILE @Lvl > -1 \r\n                BEGIN \r\n                   IF EXISTS(SELECT * FROM #stack WHERE Lvl = @Lvl) \r\n                   BEGIN \r\n                \tSELECT @Child_node = Child_node \r\n                \tFROM #stack \r\n                \tWHERE Lvl = @Lvl \r\n\r\n                \tINSERT INTO #FileList (LayerID,FatherID,ServiceRspnID,ServiceRspnName ) \r\n                \t ( SELECT @lvl,FatherID,ServiceRspnID,ServiceRspnName FROM SR_ServiceResponsibility WHERE ServiceRspnID = @Child_node ) \r\n\r\n                \t DELETE FROM #stack \r\n                \tWHERE Lvl = @Lvl AND Child_node = @Child_node \r\n\r\n                \tINSERT INTO #stack \r\n                \tSELECT ServiceRspnID,@Lvl +1 \r\n                \tFROM SR_ServiceResponsibility \r\n                \tWHERE FatherID = @Child_node \r\n                \tIF @@ROWCOUNT > 0 \r\n                    \t SELECT @Lvl = @Lvl + 1 \r\n                   END \r\n                   ELSE \r\n                   \tSELECT @Lvl = @Lvl - 1 \r\n                END \r\n\r\n\r\n                SELECT * FROM #FileList \r\n                 \r\n                DROP Table #FileList \r\n                DROP Table #stack  ";
                         
            DataTable dt = new DataTable();
            ParameterList pl = new ParameterList();
            pl.addParameter("@ServiceRspnID", SqlDbType.VarChar, 200, ServiceRspnID);
            DataSource.Query(strSQL, pl, dt);
            return dt;            
        }

        public DataTable queryAll() 
        {
            // The path key AncestorID+ServiceRspnID+'|' puts each node right after its parent,
            // because the parent's key is a prefix of the child's. A root 5 with AncestorID '|0|'
            // sorts as '|0|5|' and its child 12 as '|0|5|12|'. The comparison is textual, so
            // '|0|10|' comes before '|0|5|'.
            string strSQL = " SELECT * FROM " + this.TableName + "  WITH(NOLOCK) \n" +
            " ORDER BY [AncestorID]+CONVERT(VARCHAR(20),[ServiceRspnID])+'|',[OrderID],[ServiceRspnID] \n";
            DataTable dt = new DataTable();
            DataSource.Query(strSQL, null, dt);
            return dt;
        }
        
        /// <summary>
        /// 物业报告获取物业报修类别集
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public DataTable GetReportSet(long ID)
        {
            // Climbs from the given id toward the root. While the current row has a non-empty
            // FatherID and an empty ReportID, @ID moves to the parent, and the row where the loop
            // stops is returned. Example: item 30 without a ReportID whose parent 12 has one
            // returns row 12; row 12 is also returned if it has no ReportID but no father either.
            // An unknown id fails the first check and yields no rows.
            string strSQL = "Declare @ID bigint \n" +
                            "Set @ID="+ID+" \n" +
                            "While Exists(select * from SR_ServiceResponsibility  WITH(NOLOCK) Where ServiceRspnID= @ID And IsNull(FatherID,'')!='' \n"+
                            "	And ServiceRspnID Not IN(Select ServiceRspnID From SR_ServiceResponsibility  WITH(NOLOCK) Where ServiceRspnID= @ID And IsNull(ReportID,'')!='') ) \n" +
                            "Begin\n" +
                            "	select @ID=Convert(bigint,FatherID) from SR_ServiceResponsibility Where ServiceRspnID=@ID\n" +
                            "End\n" +
                            "select * from SR_ServiceResponsibility  WITH(NOLOCK) Where ServiceRspnID=@ID \n";
                        
            DataTable dt = new DataTable();
            DataSource.Query(strSQL, null, dt);
            return dt;
        }
      
		/// <summary>
		/// Orders by LayerID and then OrderID, so each layer comes before the next;
		/// ServersRspnTree.load reads the rows from Datatable, not from the return value.
		/// </summary>
		public override int findAll()
		{
            string strSQL = " SELECT * FROM " + this.TableName + "  WITH(NOLOCK) ORDER BY LayerID,OrderID";  
			return this.submit(strSQL, OperatorType.query);
		}

        /// <summary>
        /// 通用查询接口
        /// </summary>
        /// <param name="str"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public int find(string str,String type)
        {
            string strSQL = " SELECT * FROM " + this.TableName + "  WITH(NOLOCK)";
            #region 租务打卡类
            // Because && binds tighter than ||, str is used when type is "list" and the company ID
            // is 197, or whenever type is "currency"; any other type returns the whole table.
            if (type == "list" && SystemCompany.Company.CompanyID == 197 || type == "currency")
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // str is spliced in verbatim after the table hint, so it must bring its own
                    // WHERE and end in whitespace, because ORDER BY follows with no separator.
                    strSQL += str;
                }                                
            }
            #endregion

            strSQL += "ORDER BY LayerID,OrderID";
            return this.submit(strSQL, OperatorType.query);
        }

        
        public DataTable queryAll(string StyleCatalog) 
        {
            string strSQL = " SELECT * FROM " + this.TableName + " WITH(NOLOCK)  \n";
            ParameterList pl = new ParameterList();
            // A null or empty catalog means no style filter; "01, 02" becomes Where StyleID
            // IN(@StyleCatalog0,@StyleCatalog1) with both codes bound in pl.
            if (StyleCatalog != null && !StyleCatalog.Equals(""))
            {
                strSQL += " Where StyleID IN(" + StyleParameters(StyleCatalog, pl) + ") \n";
            }

            strSQL += " ORDER BY LayerID,OrderID";
            DataTable dt = new DataTable();
            DataSource.Query(strSQL, pl, dt);
            return dt;
        }

        /// <summary>
        /// Returns the items linked to one precinct in SR_ServiceResponsibility_Precinct, expanded
        /// through FN_SR_ServiceResponsibility_Father for each linked id. DISTINCT collapses rows
        /// that several linked items yield in common.
        /// </summary>
        public DataTable Query(string StyleCatalog, long PrecinctID)
        {
            #region
            string strSQL = "";
            // For company ID 197, rows with a negative OrderID are left out, the same filter
            // isLeaf applies for that company.
            if (SystemCompany.Company.CompanyID == 197)
            {
                 strSQL = "Select Distinct P.* From SR_ServiceResponsibility_Precinct T\r\n                     cross apply  FN_SR_ServiceResponsibility_Father(T.ServiceRspnID) P \r\n                     Where T.PrecinctID=@PrecinctID and P.OrderID>=0\r\n                     ORDER By P.LayerID,P.OrderID,P.ServiceRspnID";
            }
            else {
                strSQL = "Select Distinct P.* From SR_ServiceResponsibility_Precinct T\r\n                     cross apply  FN_SR_ServiceResponsibility_Father(T.ServiceRspnID) P \r\n                     Where T.PrecinctID=@PrecinctID \r\n                     ORDER By P.LayerID,P.OrderID,P.ServiceRspnID";
            }
           
            #endregion
            ParameterList param = new ParameterList();
            param.addParameter("@PrecinctID", SqlDbType.BigInt, 0, PrecinctID);
            if (StyleCatalog != "")
            {

                if (SystemCompany.Company.CompanyID == 197)
                {
                     strSQL = "Select Distinct P.* From SR_ServiceResponsibility_Precinct T  WITH(NOLOCK) \r\n                    cross apply  FN_SR_ServiceResponsibility_Father(T.ServiceRspnID) P\r\n                    Where T.PrecinctID=@PrecinctID and P.StyleID in(@StyleCatalog)  and P.OrderID>=0\r\n                    ORDER By P.LayerID,P.OrderID,P.ServiceRspnID";
                }
                else {
                    strSQL = "Select Distinct P.* From SR_ServiceResponsibility_Precinct T  WITH(NOLOCK) \r\n                            cross apply  FN_SR_ServiceResponsibility_Father(T.ServiceRspnID) P\r\n                            Where T.PrecinctID=@PrecinctID and P.StyleID in(@StyleCatalog)  \r\n                            ORDER By P.LayerID,P.OrderID,P.ServiceRspnID";
                }
               
                // The @StyleCatalog placeholder is replaced by the generated names: "A,B" gives
                // in(@StyleCatalog0,@StyleCatalog1), with the values bound in param next to
                // @PrecinctID.
                strSQL = strSQL.Replace("@StyleCatalog", StyleParameters(StyleCatalog, param));
            }

            DataTable dt = new DataTable();
            DataSource.Query(strSQL, param, dt);
            return dt;
        }

        /// <summary>
        /// 把逗号分隔的类型编码各加为一个参数，返回 IN 中用的参数名列表
        /// </summary>
        private static string StyleParameters(string StyleCatalog, ParameterList pl)
        {
            // Each comma-separated code is trimmed and bound as VarChar(20) under @StyleCatalog
            // plus its index, and its array slot is overwritten with that name. " A ,B" binds "A"
            // and "B" and returns "@StyleCatalog0,@StyleCatalog1". Split keeps empty pieces, so a
            // trailing comma adds a parameter holding an empty code. Names restart at 0 on every
            // call, so each list gets its own call.
            string[] codes = PublicFuction.CNullToStr(StyleCatalog).Split(',');
            for (int i = 0; i < codes.Length; i++)
            {
                pl.addParameter("@StyleCatalog" + i, SqlDbType.VarChar, 20, codes[i].Trim());
                codes[i] = "@StyleCatalog" + i;
            }
            return string.Join(",", codes);
        }

        /// <summary>
        /// 供服务工作流引擎使用的查询EndNode的方法
        /// </summary>
        /// <param name="StyleCatalog"></param>
        /// <param name="SearchName"></param>
        /// <returns></returns>
        public DataTable QueryByNameCode(string StyleCatalog,string SearchName)
        {
            // An item counts as an end node when its ServiceRspnID appears as no row's FatherID,
            // meaning it has no children.
            string strSQL = "select a.* \r\n"
                            + "from SR_ServiceResponsibility a  WITH(NOLOCK) \r\n"
                            + "where a.ServiceRspnID not in (select FatherID from SR_ServiceResponsibility WITH(NOLOCK) ) \r\n";
            ParameterList pl = new ParameterList();
            if (StyleCatalog != null && !StyleCatalog.Equals(""))
            {
                strSQL += " and a.StyleID IN(" + StyleParameters(StyleCatalog, pl) + ") \n";
            }
                                           
            if (SearchName != null && !SearchName.Equals(""))
            {
                strSQL += " and (a.ServiceRspnName  like '%' + @SearchName + '%' or a.ServiceRspnNo like '%' + @SearchName + '%') \n";
                pl.addParameter("@SearchName", SqlDbType.NVarChar, 200, SearchName);
            }

            DataTable dt = new DataTable();
            DataSource.Query(strSQL, pl, dt);
            return dt;
        }


        public int getLayer(string ServiceRspnID)
        {
            // Gives the stored LayerID, and 0 both for a NULL LayerID and for an id with no row;
            // add relies on this, so an item whose parent is not found gets layer 1.
            string strSQL = " SELECT ISNULL(LayerID,0) AS LayerID FROM " + this.TableName + "  WITH(NOLOCK)  WHERE ServiceRspnID = @ServiceRspnID";
            DataTable dt = new DataTable();
            ParameterList pl = new ParameterList();
            pl.addParameter("@ServiceRspnID", SqlDbType.VarChar, 200, PublicFuction.CNullToStr(ServiceRspnID));
            DataSource.Query(strSQL, pl, dt);
            if (dt != null && dt.Rows.Count > 0)
            {
                return PublicFuction.CNullToInt(dt.Rows[0].ItemArray[0]);
            }
            else
                return 0;

        }


       
        /// <summary>
        ///  查询出符合条件的项，采用动态查询方式时使用
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataTable Query(string Condition)
        {
            string strSQL = " SELECT A.* FROM SR_ServiceResponsibility A   WITH(NOLOCK)  \n Where 1=1 ";
            if (!string.IsNullOrEmpty(Condition))
                strSQL += Condition;
            strSQL += " ORDER BY A.LayerID,A.OrderID";
            DataTable dt = new DataTable();
            DataSource.Query(strSQL, null, dt);
            return dt;
        }


        public int findClass(string ServiceRspnID)
        {
            // Single quotes in the id are doubled before it is embedded as a string literal.
            string strSQL = " SELECT * From SR_ServiceResponsibility   WITH(NOLOCK) Where ServiceRspnID = '" + PublicFuction.CNullToStr(ServiceRspnID).Replace("'", "''") + "' order by OrderID";
            return this.submit(strSQL, OperatorType.query);
        }



        public bool isLeaf(string ServiceRspnID)
        {
            // A node is a leaf when no row names it as FatherID. For company 197, children with a
            // negative OrderID do not count, so a node whose only children are hidden is treated
            // as a leaf.
            string strSQL = " SELECT * From SR_ServiceResponsibility   WITH(NOLOCK) Where FatherID = @ServiceRspnID";
            #region
            
            if (SystemCompany.Company.CompanyID == 197)
            {
                strSQL += " and OrderID>=0";
            }
            #endregion
            DataTable dt = new DataTable();
            ParameterList pl = new ParameterList();
            pl.addParameter("@ServiceRspnID", SqlDbType.VarChar, 200, PublicFuction.CNullToStr(ServiceRspnID));
            DataSource.Query(strSQL, pl, dt);
            if (dt.Rows.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public int add(string ServiceRspnName, string Remark, string FatherID,  string OrderID, string Flag, string ServiceRspnNo, string FlowID, string Isdel)
        {   
            ReturnCode rtnCode = new ReturnCode();           
            // The child sits one layer below its parent: parent at layer 2 gives 3, and an empty
            // or unknown FatherID gives 1.
            int LayerID =  getLayer(FatherID) + 1 ;
         

            Parameters.addParameter("@ServiceRspnName", ServiceRspnName);
            Parameters.addParameter("@Remark", Remark);   
            Parameters.addParameter("@FatherID", FatherID);           
            Parameters.addParameter("@LayerID", LayerID.ToString());
            Parameters.addParameter("@OrderID", OrderID);
            Parameters.addParameter("@Flag", "00000000");
            Parameters.addParameter("@ServiceRspnNo", ServiceRspnNo);
            Parameters.addParameter("@FlowID", FlowID);
            Parameters.addParameter("@Isdel", Isdel);
           
            #region
            string strSQL = " INSERT INTO [SR_ServiceResponsibility] ([ServiceRspnName],[Remark],[FatherID],[LayerID],[OrderID],[Flag],[ServiceRspnNo],[FlowID],[Isdel]) VALUES (@ServiceRspnName,@Remark,@FatherID,@LayerID,@OrderID,@Flag,@ServiceRspnNo,@FlowID,@Isdel) \r\n";
            // After the insert, any row whose AncestorID is '|0|' has its FatherID emptied.
            strSQL += " update SR_ServiceResponsibility set FatherID='' where AncestorID='|0|' and LEN(FatherID)>0";
            // Every row with an empty AncestorID then takes its path from its parent: the parent's
            // AncestorID + FatherID + '|' and the parent's AncestorName + '->' + its own name.
            // Example: under parent 5 with '|0|' and 'X', a new item 'Pipes' gets '|0|5|' and
            // 'X->Pipes'. Because of the inner join, a row whose parent is missing keeps an empty
            // path.
            strSQL +="update a  \r\n"+
				"				set \r\n"+
				"					a.AncestorID = b.AncestorID +convert(varchar(20),a.FatherID)+'|',\r\n"+
				"					a.AncestorName = b.AncestorName + '->'+ a.ServiceRspnName\r\n"+
				"				from SR_ServiceResponsibility a inner join SR_ServiceResponsibility b\r\n"+
				"				on a.FatherID=b.ServiceRspnID WHERE isnull(A.AncestorID,'') ='' ";
            #endregion
            rtnCode = DataSource.Execute(strSQL, Parameters);
            this.logger(OperatorType.insert, rtnCode);
            return rtnCode.Code;
        }
      
        public int delete(long Id)
        {
            // Collects the node and all its descendants in #temp1, then deletes them in one
            // statement. A counter runs from the node's LayerID to the table's highest LayerID.
            // Each pass adds rows whose FatherID is already collected and whose LayerID equals the
            // counter, so a grandchild is found one pass after its parent.
            string strSQL = "declare @inID int \n" +
                            "declare @curlayer int \n" +
                            "declare @maxlayer int \n" +
                            "set @inID="+Convert.ToString(Id)+" \n" +
                            "select @curlayer=ISNULL(LayerID,0) from SR_ServiceResponsibility where  ServiceRspnID= @inID \n" +
                            "select @maxlayer=ISNULL(max(LayerID),0) from SR_ServiceResponsibility  \n" +
                            "CREATE TABLE  #temp1( \n" +
                            "	ServiceRspnID bigint not null \n" +
                            " ) \n" +
                            "insert into #temp1 (ServiceRspnID) values(@inID) \n" +
                            "while @curlayer<=@maxlayer \n" +
                            "	begin \n" +
                            "	insert into #temp1 (ServiceRspnID) "+
                            " select ServiceRspnID from SR_ServiceResponsibility where FatherID in(select ServiceRspnID from #temp1) and LayerID=@curlayer \n" +
                            "	set @curlayer=@curlayer+1 \n" +
                            "	end \n" +
                            "Delete  SR_ServiceResponsibility where ServiceRspnID in (select DISTINCT  ServiceRspnID from #temp1) \n" +
                            "DROP Table #temp1 ";
            ReturnCode rtnCode = DataSource.Execute(strSQL, null);
            // A positive Code counts as success; either way a message is shown and Code is
            // returned.
            if (rtnCode.Code > 0)
            {
                PublicFuction.PopMsg("处理成功!");
            }
            else
            {
                PublicFuction.PopMsg("处理失败!" + rtnCode.Message);
            }
            return rtnCode.Code;
        }

        public int update( string ServiceRspnName, string Remark, string OrderID, long id, string ServiceRspnNo, string FlowID, string Isdel)
        {
            ReturnCode rtnCode = new ReturnCode();
            Parameters.addParameter("@ServiceRspnName", ServiceRspnName);
            Parameters.addParameter("@OrderID", OrderID);
            Parameters.addParameter("@Remark", Remark);
            Parameters.addParameter("@ServiceRspnNo", ServiceRspnNo);
            Parameters.addParameter("@FlowID", FlowID);
            Parameters.addParameter("@Isdel", Isdel);
            // FatherID and LayerID are not changed, so the item keeps its place in the tree.
            string strSQL = " UPDATE [SR_ServiceResponsibility] SET [ServiceRspnName]=@ServiceRspnName,[OrderID]=@OrderID,[Remark]=@Remark,[ServiceRspnNo]=@ServiceRspnNo,[FlowID]=@FlowID,[Isdel]=@Isdel WHERE 1=1  AND ServiceRspnID=" + Convert.ToString(id) + " \r\n";
            strSQL += " update SR_ServiceResponsibility set FatherID='' where AncestorID='|0|' and LEN(FatherID)>0";
            // The path rebuild is limited to the edited row, so its AncestorName is recomputed
            // from the parent's current name chain and its own new name.
            strSQL +="update a  \r\n"+
                    "				set \r\n"+
                    "					a.AncestorID = b.AncestorID +convert(varchar(20),a.FatherID)+'|',\r\n"+
                    "					a.AncestorName = b.AncestorName + '->'+ a.ServiceRspnName\r\n"+
                    "				from SR_ServiceResponsibility a inner join SR_ServiceResponsibility b\r\n"+
                    "				on a.FatherID=b.ServiceRspnID WHERE A.ServiceRspnID="+Convert.ToString(id);
            rtnCode = DataSource.Execute(strSQL, Parameters);
			rtnCode = DataSource.Execute(strSQL, Parameters);//修改两次，因为起第一次为了根节点
			this.logger(OperatorType.update ,rtnCode);
            return rtnCode.Code;
        }
                
        #region 子服务项目和供应应商的关系
        /// <summary>
        /// 查询子服务项目和供应应商的关系
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataTable QueryS2S(string Condition)
        {
            // Adds display names to each supplier link: the supplier company, a house of ResKind 1
            // as precinct and ResKind 2 as group, a type label from System_ParamValue under a
            // fixed ParamTypeID, and the item name. LEFT JOINs keep links whose lookups are
            // missing, with NULL names.
            string strSQL = " SELECT A.*,B.CompanyName AS SupplierName,C.HouseName AS PrecinctName,D.HouseName AS GroupName,E.ParamValueName AS CompanyTypeName,F.ServiceRspnName AS ServiceRspnName \n";
            strSQL       += " FROM SR_ServiceResponsibility2Supplier A   WITH(NOLOCK) ";
            strSQL       += " LEFT JOIN CRM_PurveyCompany B   WITH(NOLOCK) ON A.SupplierID=B.ID ";
            strSQL       += " LEFT JOIN CRM_HouseInfo C   WITH(NOLOCK) ON A.PrecinctID = C.ID AND C.ResKind = 1 ";
            strSQL       += " LEFT JOIN CRM_HouseInfo D   WITH(NOLOCK) ON A.GroupID = D.ID AND D.ResKind = 2 ";
            strSQL       += " LEFT JOIN System_ParamValue E   WITH(NOLOCK) ON A.CompanyType = E.ParamValue AND E.ParamTypeID = '60302010' ";
            strSQL       += " LEFT JOIN SR_ServiceResponsibility F   WITH(NOLOCK) ON A.ServiceRspnID = F.ServiceRspnID ";
            strSQL       += " WHERE 1=1 ";
            // Condition follows WHERE 1=1, so it must start with AND; an empty string means no
            // filter, and null throws NullReferenceException from Equals.
            if (!Condition.Equals(""))
            {
                strSQL += Condition;
            }
            strSQL += " ORDER BY A.ID ";
           
            DataTable dt = new DataTable();
            DataSource.Query(strSQL, null, dt);
           
            return dt;
        }

        /// <summary>
        /// 添加子服务项目和供应应商的关系
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public ReturnCode Add(Hashtable ht)
        {
            ReturnCode rtnCode = new ReturnCode();
            StringBuilder strKey = new StringBuilder();
            StringBuilder strVal = new StringBuilder();

            string strSQL = "Begin Transaction \n" +
                            "Insert Into SR_ServiceResponsibility2Supplier \n" +
                            "(";
            // Columns and values are appended in the same pass over the Hashtable, so their
            // positions line up whatever order the enumeration takes. An empty string becomes
            // NULL, and a null value throws when ToString is called.
            IDictionaryEnumerator hae = ht.GetEnumerator();
            while (hae.MoveNext())
            {
                strKey.Append("[" + PublicFuction.CStrToSqlStr(hae.Key.ToString()) + "],");
                if (!hae.Value.ToString().Equals(""))
                {
                    strVal.Append("N'" + PublicFuction.CStrToSqlStr(hae.Value.ToString()) + "',");
                }
                else
                {
                    strVal.Append("NULL,");
                }

            }
            // Each builder ends in a comma that is cut off. With an empty Hashtable no INSERT is
            // written, and the batch only opens and commits a transaction.
            if (!strKey.ToString().Equals(""))
            {
                strSQL += strKey.ToString().Substring(0, strKey.ToString().Length - 1) +
                                              "\n)Values(\n" +
                                               strVal.ToString().Substring(0, strVal.ToString().Length - 1) +
                                                ")\n";
            }
            strSQL += "Commit Transaction";
            rtnCode = DataSource.Execute(strSQL, null);

            return rtnCode;
        }

        /// <summary>
        /// 编辑子服务项目和供应应商的关系
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ReturnCode Edit(Hashtable ht, long ID)
        {            
            StringBuilder strKey = new StringBuilder();

            string strSQL = "Begin Transaction \n" +
                            "Update SR_ServiceResponsibility2Supplier Set ";

            IDictionaryEnumerator hae = ht.GetEnumerator();
            while (hae.MoveNext())
            {
                // Keys are bracketed with ] doubled and values quoted with ' doubled. A value that
                // is blank after trimming sets NULL, whereas Add does so only for an exactly empty
                // string.
                strKey.Append("\n [" + hae.Key.ToString().Replace("]", "]]") + "]=");
                if (!hae.Value.ToString().Trim().Equals(""))
                {
                    strKey.Append("N'" + hae.Value.ToString().Replace("'", "''") + "',");
                }
                else
                {
                    strKey.Append("Null,");
                }
            }
            // An empty Hashtable leaves the UPDATE out entirely; otherwise the trailing comma is
            // cut and the row is picked by the numeric ID.
            if (!strKey.ToString().Equals(""))
            {
               
                strSQL += strKey.ToString().Substring(0, strKey.ToString().Length - 1)
                      + " \n Where ID=" + ID + " \n";
            }
            strSQL += "Commit Transaction";
            ReturnCode rtnCode = DataSource.Execute(strSQL, null);
            return rtnCode;
        }

        /// <summary>
        /// 删除子服务项目和供应应商的关系
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public ReturnCode Del(string IDs)
        {
            ReturnCode rtnCode = new ReturnCode();            

            // Each id is parsed with Convert.ToInt64 and written back as a number, so " 3, 7"
            // becomes "3,7"; a blank or non-numeric piece throws FormatException before any SQL
            // runs.
            string[] idParts = IDs.Split(',');
            for (int i = 0; i < idParts.Length; i++)
            {
                idParts[i] = Convert.ToInt64(idParts[i].Trim()).ToString();
            }

            string strSQL = "Begin Transaction \n" +
                            " DELETE FROM SR_ServiceResponsibility2Supplier WHERE ID IN ("+ string.Join(",", idParts)+")";            
            strSQL += "Commit Transaction";
            rtnCode = DataSource.Execute(strSQL, null);

            return rtnCode;
        }
        #endregion

        /// <summary>
        /// 通过当前节点的服务项目的ID（ServiceRspnID）查找出该服务项目所属的服务项目类别
        /// </summary>
        /// <param name="ServiceRspnID"></param>
        /// <returns></returns>
        public string GetStyleID(string ServiceRspnID)
        {
            string strSQL = " SELECT StyleID From SR_ServiceResponsibility WITH(NOLOCK) Where ServiceRspnID = @ServiceRspnID";
            DataTable dt = new DataTable();
            ParameterList pl = new ParameterList();
            pl.addParameter("@ServiceRspnID", SqlDbType.VarChar, 200, PublicFuction.CNullToStr(ServiceRspnID));
            DataSource.Query(strSQL, pl, dt);
            if (dt.Rows.Count > 0)
            {
                // Returns an empty string both when StyleID is NULL and, in the else branch, when
                // no row exists.
                return dt.Rows[0]["StyleID"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据服务类别名称返回服务项目的ServiceRspnID合集。
        /// </summary>
        /// <param name="ServiceRspnName"></param>
        /// <returns></returns>
        public DataTable SearchServiceRspn(string ServiceRspnName)
        {
            DataTable dt = new DataTable();
            // Only rows whose FatherID is NULL or 0 are searched, and the text may occur in the
            // item's own name or anywhere in its AncestorName chain.
            string strSQL = "select  ServiceRspnID " +
                                                   "from SR_ServiceResponsibility with(nolock) " +
                                                   "where  isnull(FatherID,0)=0 and (ServiceRspnName like '%' + @ServiceRspnName + '%' or AncestorName like '%' + @ServiceRspnName + '%')";
            ParameterList pl = new ParameterList();
            pl.addParameter("@ServiceRspnName", SqlDbType.NVarChar, 200, PublicFuction.CNullToStr(ServiceRspnName));

            DataSource.Query(strSQL, pl, dt);
            return dt;
            
        }
        #endregion Methods
    }
}
