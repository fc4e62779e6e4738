/*
 * Represents one node of a tree built from data rows, holding the row's values plus a list of
 * child nodes. The DataRow constructor copies each column through PublicFuction conversions;
 * addChild grows the child list, while Childs, hasChild and getChildById only read it. Children
 * are exposed as a fresh array, so the list changes only through addChild.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using COSystemLib.Database;
using COSystemLib.Base;
using ServiceLib.Entity;
using ServiceLib;


namespace ServiceLib
{
    /// <summary> 
    /// ServersRspnItem 的摘要说明
    /// </summary> 
    /// 树结构初始
    public class ServersRspnItem
    {
        public ServersRspnItem() { }

        public ServersRspnItem(DataRow dr)
        {

            // Id and ServiceRspnID both come from the servicerspnID column, one as an int and one
            // as a string.
            id = PublicFuction.CNullToInt(dr["servicerspnID"]);
            servicerspnID = PublicFuction.CNullToStr(dr["servicerspnID"]);
            servicerspnName = PublicFuction.CNullToStr(dr["servicerspnName"]);
            fatherid = PublicFuction.CNullToStr(dr["FatherID"]);
            layerid = PublicFuction.CNullToInt64(dr["LayerID"]);
            orderid = PublicFuction.CNullToInt(dr["OrderID"]);
            flag = PublicFuction.CNullToStr(dr["Flag"]);
            remark = PublicFuction.CNullToStr(dr["Remark"]);
            ancestorName = PublicFuction.CNullToStr(dr["AncestorName"]);


        }
        /// <summary>
        /// Has no setter, so it stays zero for nodes made with the parameterless constructor.
        /// </summary>
        int id;

        public int Id
        {
            get { return id; }
        }
        string servicerspnID;

        public string ServiceRspnID
        {
            get { return servicerspnID; }
            set { servicerspnID = value; }
        }
        string servicerspnName;

        public string ServiceRspnName
        {
            get { return servicerspnName; }
            set { servicerspnName = value; }
        }
        string ancestorName;//组织机构长名称

        public string AncestorName
        {
            get { return ancestorName; }
            set { ancestorName = value; }
        }
        /// <summary>
        /// DepSelect uses this depth to indent: layer 1 gets no dashes, each deeper layer two more.
        /// </summary>
        long layerid;

        public long LayerID
        {
            get { return layerid; }
            set { layerid = value; }
        }
        int orderid;

        public int OrderID
        {
            get { return orderid; }
            set { orderid = value; }
        }
        string flag;

        public string Flag
        {
            get { return flag; }
            set { flag = value; }
        }
        string remark;

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        string fatherid;

        public string ParentId
        {
            get { return fatherid; }
            set { fatherid = value; }
        }

        #region ArrayList
        /// <summary>
        /// Children in insertion order; Childs, hasChild and getChildById all read them in that
        /// order.
        /// </summary>
        ArrayList childs = new ArrayList();
        /// <summary>
        /// 是否有子节点
        /// </summary>
        public bool hasChild
        {
            get
            {
                return Childs.Length > 0;
            }
        }
        /// <summary>
        /// ArrayList的getter
        /// </summary>
        public ServersRspnItem[] Childs
        {
            get
            {
                // Copies into a new array on every call, so editing the returned array does not
                // change this node's children.
                ServersRspnItem[] items = new ServersRspnItem[childs.Count];
                childs.CopyTo(items);
                return items;
            }
        }
        /// <summary>
        /// ArrayList的Add
        /// </summary>
        public void addChild(ServersRspnItem item)
        {
            childs.Add(item);
        }

        /// <summary>
        /// 根据ID得ServersRspnItem,如果不存在,返回null
        /// </summary>
        public ServersRspnItem getChildById(string servicerspnID)
        {

            // Searches descendants only, never this node itself, depth-first: for A with child B
            // holding C, a search for C from A misses B, recurses into B and finds C, then the
            // break stops the loop. The first match in that order wins; null if none.
            ServersRspnItem r = null;
            for (int i = 0; i < childs.Count; i++)
            {
                if (Childs[i].servicerspnID.Equals(servicerspnID))
                    r = Childs[i];
                else if (Childs[i].hasChild)
                {
                    r = Childs[i].getChildById(servicerspnID);
                }
                if (r != null)
                    break;
            }

            return r;
        }
        #endregion
    }
}
