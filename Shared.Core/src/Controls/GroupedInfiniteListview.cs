/*
 * Lets an infinite-scroll list show grouped data. It turns on grouping during initialization and
 * finds a cell by searching each group for one bound to the item. When an item appears, it passes
 * the last group of the outer source to the base paging handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class GroupedInfiniteListView : InfiniteListView
    {
        public GroupedInfiniteListView(ListViewCachingStrategy strategy) : base(strategy)
        {
        }

        public GroupedInfiniteListView()
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            IsGroupingEnabled = true;
        }

        protected override Cell GetTemplatedCell(object item)
        {
            var groupIndex = 0;

            // Loops once per group, with groupIndex pointing at the current group; returns null if
            // no group holds a cell bound to item.
            foreach (var a in TemplatedItemsList)
            {
                var cell = TemplatedItemsList.GetGroup(groupIndex).FirstOrDefault(x => x.BindingContext == item);

                if (cell != null)
                {
                    return cell;
                }

                groupIndex++;
            }

            return null;
        }

        protected override async void InfiniteListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var itemsSource = ItemsSource as IList;
            // ItemsSource is treated as a list of groups, so only the final group's items are
            // checked for nearing the end.
            var lastGroup = itemsSource[itemsSource.Count - 1] as IList;
            await HandleItemAppearing(sender, e, lastGroup);
        }
    }
}
