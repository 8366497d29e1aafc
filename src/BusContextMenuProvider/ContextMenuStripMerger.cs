/*
 * Combines two context menus into one new ContextMenuStrip: the first strip's items come first,
 * then an optional separator, then the second strip's items. A ToolStripItem belongs to only one
 * ToolStrip, so the items are moved rather than copied, and the source strips no longer hold them
 * after a call. Both overloads follow the same steps. They differ only in whether the new strip is
 * registered with a container.
 */
using System.Windows.Forms;
using System.ComponentModel;


namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class ContextMenuStripMerger
    {

        #region Methods

        /// <summary>
        /// A null strip is treated as empty and also cancels the separator. The separator therefore
        /// appears only when both strips were given and both contribute at least one item. Example:
        /// first [X, Y], second [A, B] and addSeparator true give [X, Y, separator, A, B].
        /// </summary>
        public static ContextMenuStrip Merge(ContextMenuStrip contextMenuStrip1, ContextMenuStrip contextMenuStrip2, bool addSeparator)
        {
            // create a new ContextMenuStrip
            ContextMenuStrip contextMenuStripMerge = new ContextMenuStrip();

            if (contextMenuStrip1 == null)
            {
                contextMenuStrip1 = new ContextMenuStrip();
                addSeparator = false;
            }
            if (contextMenuStrip2 == null)
            {
                contextMenuStrip2 = new ContextMenuStrip();
                addSeparator = false;
            }

            // copy menu items from second context menu strip
            for (int index = contextMenuStrip2.Items.Count - 1; index >= 0; index--)
            {
                // Walking backwards and inserting at index 0 keeps the original order: for [A, B,
                // C] the result grows as [C], [B, C], [A, B, C]. Going backwards also keeps the
                // remaining source indices valid as each moved item leaves its source strip.
                contextMenuStripMerge.Items.Insert(0, contextMenuStrip2.Items[index]);
            }

            // add separator
            if (addSeparator)
            {
                if (contextMenuStripMerge.Items.Count > 0 && contextMenuStrip1.Items.Count > 0)
                {
                    // Inserted before the first strip's items are added, so it ends up between the
                    // two groups.
                    contextMenuStripMerge.Items.Insert(0, new ToolStripSeparator());
                }
            }

            // copy menu items from first context menu strip
            for (int index = contextMenuStrip1.Items.Count - 1; index >= 0; index--)
            {
                contextMenuStripMerge.Items.Insert(0, contextMenuStrip1.Items[index]);
            }

            return contextMenuStripMerge;
        }


        /// <summary>
        /// Same steps as the other overload, except that a non-null container receives the new
        /// strip so the strip is disposed together with that container.
        /// </summary>
        public static ContextMenuStrip Merge(IContainer iContainer, ContextMenuStrip contextMenuStrip1, ContextMenuStrip contextMenuStrip2, bool addSeparator)
        {
            // create a new ContextMenuStrip
            ContextMenuStrip contextMenuStripMerge;
            if (iContainer != null)
            {
                contextMenuStripMerge = new ContextMenuStrip(iContainer);
            }
            else
            {
                contextMenuStripMerge = new ContextMenuStrip();
            }

            if (contextMenuStrip1 == null)
            {
                contextMenuStrip1 = new ContextMenuStrip();
                addSeparator = false;
            }
            if (contextMenuStrip2 == null)
            {
                contextMenuStrip2 = new ContextMenuStrip();
                addSeparator = false;
            }

            // copy menu items from second context menu strip
            for (int index = contextMenuStrip2.Items.Count - 1; index >= 0; index--)
            {
                contextMenuStripMerge.Items.Insert(0, contextMenuStrip2.Items[index]);
            }

            // add separator
            if (addSeparator)
            {
                if (contextMenuStripMerge.Items.Count > 0 && contextMenuStrip1.Items.Count > 0)
                {
                    contextMenuStripMerge.Items.Insert(0, new ToolStripSeparator());
                }
            }

            // copy menu items from first context menu strip
            for (int index = contextMenuStrip1.Items.Count - 1; index >= 0; index--)
            {
                contextMenuStripMerge.Items.Insert(0, contextMenuStrip1.Items[index]);
            }

            return contextMenuStripMerge;
        }

        #endregion
    }
}
