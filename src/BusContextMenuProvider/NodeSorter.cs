/*
 * Orders tree nodes by a rank taken from the type of each node's Tag, lower ranks first, and by
 * node text when two ranks tie. A bus configuration ranks first and a gateway last, and
 * unrecognised tags share the message rank.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using torneTec.BusNavigator.Automation.Internal;



namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// for TreeNode sorting
    /// 
    /// rule:
    /// IBnBusConfiguration, IBnMonitor, IBnLogging, IBnReplay, IBnMonitoringFilter, 
    /// IBnMessage, IBnNetworkNode, IBnCommunicationMatrix, IBnGateway
    /// </summary>
    public class NodeSorter : IComparer
    {

        #region IComparer Members

        /// <summary>
        /// Both arguments are cast to TreeNode, so any other object throws InvalidCastException;
        /// two bus configuration nodes (rank 0) compare equal without their text being compared.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            TreeNode tx = (TreeNode)x;
            TreeNode ty = (TreeNode)y;

            int nx = GetValByBnObject(tx.Tag);
            int ny = GetValByBnObject(ty.Tag);

            if (nx == 0 && ny == 0)
            {
                return 0;
            }
            else if (nx == ny)
            {
                // alpha bet
                return tx.Text.CompareTo(ty.Text);
            }
            else
            {
                // Example: a monitor (1) against a gateway (10) gives -9, so the monitor sorts
                // first.
                return nx - ny;
            }
        }

        /// <summary>
        /// The checks run in this order, so a tag that implements several of these interfaces gets
        /// the first matching rank.
        /// </summary>
        private int GetValByBnObject(object tag)
        {
            if (tag is IBnBusConfiguration)
            {
                return 0;
            }
            else if (tag is IBnMonitor)
            {
                return 1;
            }
            else if (tag is IBnLogging)
            {
                return 2;
            }
            else if (tag is IBnReplay)
            {
                return 3;
            }
            else if (tag is IBnMonitoringFilter)
            {
                return 4;
            }
            else if (tag is IBnMessage)
            {
                return 5;
            }
            else if (tag is IBnNetworkNode)
            {
                return 6;
            }
            else if (tag is IBnCommunicationMatrix)
            {
                return 7;
            }
            else if (tag is IBnGateway)
            {
                return 10;
            }
            else
            {
                // Null or unknown tags share rank 5 with messages and so sort alphabetically among
                // them.
                return 5;
            }
        }




        #endregion
    }
}
