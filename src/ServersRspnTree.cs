/*
 * Builds an in-memory tree of ServersRspnItem objects under a fixed root from rows that
 * ServersRspnSet loads. Each constructor picks a loader, and SetRoot attaches the rows. Lookups by
 * id go through root.getChildById, and findParentById looks up the found item's ParentId the same
 * way.
 */
#region Using directives
using System;
using System.Web.Services;
using System.Data;
using System.Data.SqlClient;
using COSystemLib.Base;
#endregion

namespace ServiceLib
{
	public class ServersRspnTree
	{
		#region Fields

		private ServersRspnItem root = new ServersRspnItem();

		#endregion Fields

		#region Constructors
		public ServersRspnTree()
		{
			load();
		}

        public ServersRspnTree(string StyleCatalog)
        {
            load(StyleCatalog);
        }

        public ServersRspnTree(string StyleCatalog, long PrecinctID)
        {
            load(StyleCatalog, PrecinctID);
        }

        public ServersRspnTree(string str, string type)
        {
            load(str, type);
        }
		#endregion Constructors

		#region Properties

		public ServersRspnItem Root
		{
			get { return root; }
		}

		#endregion Properties

		#region Methods

		public void load()
		{
			ServersRspnSet RspnSet = new ServersRspnSet();
			RspnSet.findAll();
			SetRoot(RspnSet.Datatable);
		}

        public void load(string StyleCatalog, long PrecinctID)
        {
            DataTable dt = new ServersRspnSet().Query(StyleCatalog, PrecinctID);
            SetRoot(dt);
        }
        
        public void load(string StyleCatalog)
        {
            ServersRspnSet RspnSet = new ServersRspnSet();
            SetRoot(RspnSet.queryAll(StyleCatalog));
        }

        /// <summary>
        /// 通用树载入回调函数
        /// </summary>
        /// <param name="str">参数条件</param>
        /// <param name="type">载入模版类型</param>
        public void load(string str, string type)
        {
            ServersRspnSet RspnSet = new ServersRspnSet();
            RspnSet.find(str, type);
            SetRoot(RspnSet.Datatable);
        }

		public void SetRoot(DataTable dt)
		{
			ServersRspnItem item = null;
			if (dt == null)	return;

			int iSize = dt.Rows.Count;
			for (int ix = 0; ix < iSize; ix++)
			{
				DataRow childRow = dt.Rows[ix];
				item = new ServersRspnItem(childRow);
				// Layer-1 rows hang directly under root. Any other row is traced up its FatherID
				// chain with dt.Select and is attached under its parent only if the chain ends on
				// a row present in dt. Example: with rows 1, 5 (father 1) and 9 (father 5), row 9
				// traces 5 then 1 and joins item 5, while a broken chain drops the row. Parents
				// are already attached because every loader orders rows by LayerID.
				if (item.LayerID == 1)
				{
					root.addChild(item);
				}
				else
				{
					DataRow[] pRow = dt.Select("ServiceRspnID=" + childRow["FatherID"]);
					if (pRow.Length > 0)
					{
						if (!String.IsNullOrEmpty(PublicFuction.CNullToStr(pRow[0]["FatherID"])))
						{
							while (true)
							{
								if (!string.IsNullOrEmpty(PublicFuction.CNullToStr(pRow[0]["FatherID"])))
								{
									pRow = dt.Select("ServiceRspnID=" + pRow[0]["FatherID"]);
									if (pRow.Length==0)
									{
										break;
									}
								}
								else
								{
									break;
								}
							}
						}
					}

					if (pRow.Length > 0)
					{
						root.getChildById(PublicFuction.CNullToStr(childRow["FatherID"])).addChild(item);
					}
				}
			}
		}

		public ServersRspnItem findById(string ClassID)
		{
			return root.getChildById(ClassID);
		}

		public ServersRspnItem findParentById(string ClassID)
		{
			ServersRspnItem item = root.getChildById(ClassID);
			if (item != null) return root.getChildById(item.ParentId);
			else return null;
		}

		#endregion Methods
	}
}
