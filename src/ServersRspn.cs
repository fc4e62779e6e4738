/*
 * Fills a list control with every node of a ServersRspnTree in depth-first order, indenting each
 * name by its layer. DepSelect clears the shared depList, seeds it with each root child and lets
 * addTree recurse into descendants, then turns the flattened list into ListItems. For a
 * DropDownList it also appends a placeholder item with value "0" and sets the selection.
 */
using System.Collections;
using System.Web.UI.WebControls;

using COSystemLib.Database;
using COSystemLib.Base;
using ServiceLib.Entity;
using ServiceLib;

namespace ServiceLib
{
    public class ServersRspn
    {

        public ServersRspn()
        {
        }

        /// <summary>
        /// Shared between DepSelect and addTree; addTree only appends, so calling it on its own
        /// adds to whatever is already there.
        /// </summary>
        private ArrayList depList = new ArrayList();
        private ServersRspnTree depTree = new ServersRspnTree();



         public void DepSelect(ListControl ddlTmp, string General)
        {
            depList.Clear();
            for (int i = 0; i < depTree.Root.Childs.Length; i++)
            {
                depList.Add(depTree.Root.Childs[i]);
                // Each top-level node is added before its descendants, as addTree adds each child.
                addTree(depTree.Root.Childs[i]);
            }
            foreach (ServersRspnItem node in depList)
            {
                ListItem listItem = new ListItem();
                if (node.LayerID == 1)
                {
                    listItem.Text =  node.ServiceRspnName;
                }
                else
                {
                    // Two dashes per layer above the first: LayerID 3 runs the loop for 2 and 3,
                    // giving "----".
                    string indent = "";
                    for (int i = 2; i <= node.LayerID; i++)
                    {
                        indent += "--";
                    }
                    listItem.Text = indent + node.ServiceRspnName;
                }
                listItem.Value = node.ServiceRspnID;
                ddlTmp.Items.Add(listItem);
            }
            // Items are appended to whatever the control already holds; only a DropDownList gets
            // the placeholder and a selection.
            if (ddlTmp is DropDownList)
            {
                if (General != null && General != "")
                {
                    ListItem chosen = ddlTmp.Items.FindByValue(General);
                    // If General matches no value, no placeholder is added and the selection is
                    // left as it was.
                    if (chosen != null)
                    {
                        ddlTmp.ClearSelection();
                        ddlTmp.Items.Add(new ListItem("---请选择---", "0"));
                        chosen.Selected = true;
                    }
                }
                else
                {
                    ddlTmp.Items.Add(new ListItem("---请选择---", "0"));
                    ddlTmp.SelectedIndex = ddlTmp.Items.Count - 1;
                }
            }
        }
        /// <summary>
        /// Adds each child before recursing, so a node is listed ahead of its descendants.
        /// </summary>
        public void addTree(ServersRspnItem item)
        {
            for (int i = 0; i < item.Childs.Length; i++)
            {
                depList.Add(item.Childs[i]);
                addTree(item.Childs[i]);
            }
        }
        public void userSelect(string TypeID, ListControl ddlTmp)
        {
        }
    }
}
