/*
 * Keeps every group in AllGroupList and a separate, ordered CheckedGroupList built as new Group
 * objects that carry the source ID and Name. Checked and UnChecked bring the checked list in line
 * with the IsChecked flags, and DeleteChecked works the other way, clearing the flag on the source
 * group. Order runs 1..n, and RefreshUpDownButton derives the move flags from it, so it must run
 * after Order is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace WPFComponent.Petrel.VSSClient
{
    public class GroupRoundTourVM
    {

        private ObservableCollection<Group> _allGroupList = new ObservableCollection<Group>();
        /// <summary>
        /// Entries here are separate Group instances created by Checked and linked to AllGroupList
        /// only through a matching ID.
        /// </summary>
        private ObservableCollection<Group> _checkedGroupList = new ObservableCollection<Group>();

 

        public ObservableCollection<Group> AllGroupList
        {
            get { return _allGroupList; }
            set { _allGroupList = value; }
        }

        public ObservableCollection<Group> CheckedGroupList
        {
            get { return _checkedGroupList; }
            set { _checkedGroupList = value; }
        }

        /// <summary>
        /// Renumbers Order as 1, 2, 3 in the current collection order, so after the middle of three
        /// entries is removed the remaining two become 1 and 2.
        /// </summary>
        public void ResortCheckedGroupList()
        {
            int i = 1;
            foreach (Group g in CheckedGroupList)
            {
                g.Order = i;
                i++;
            }
        }

        /// <summary>
        /// Adds each checked group from AllGroupList not yet present by ID; existing entries keep
        /// their position, so repeated calls add no duplicates.
        /// </summary>
        public void Checked()
        {


            foreach (Group allGroup in AllGroupList)
            {
                if (allGroup.IsChecked) //checked
                {
                    IEnumerable<Group> q = from v in CheckedGroupList
                                           where v.ID == allGroup.ID
                                           select v;
                    if (q.Count() == 0)
                    {
                        Group g = new Group();
                        // Appends at the end: with two entries already listed, the new one gets
                        // Order 3.
                        g.Order = CheckedGroupList.Count() + 1;
                        g.ID = allGroup.ID;
                        g.Name = allGroup.Name;
                        CheckedGroupList.Add(g);
                        RefreshUpDownButton();
                    }
                }
            }
        }

        /// <summary>
        /// Removes entries whose source group is no longer checked, then renumbers before
        /// refreshing the buttons, since the button state is read from Order.
        /// </summary>
        public void UnChecked()
        {
            foreach (Group allGroup in AllGroupList)
            {
                if (!allGroup.IsChecked)
                {
                    IEnumerable<Group> q = from v in CheckedGroupList
                                           where v.ID == allGroup.ID
                                           select v;

                    if (q.Count() > 0)
                    {
                        Group checkedGroup = q.First();
                        CheckedGroupList.Remove(checkedGroup);
                    }
                }
            }
            ResortCheckedGroupList();
            RefreshUpDownButton();
        }       


        /// <summary>
        /// Does nothing for the first entry or for a group not found in the list; otherwise
        /// SwapValue is called with the preceding entry.
        /// </summary>
        public void MoveCheckedUp(Group group)
        {
            if (CheckedGroupList.Count > 0)
            {
                Group first = CheckedGroupList[0];
                if (group != first)
                {
                    for (int i = 1; i < CheckedGroupList.Count; i++)
                    {
                        if (group == CheckedGroupList[i])
                        {
                            Group.SwapValue(CheckedGroupList[i - 1], group);
                            RefreshUpDownButton();
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors MoveCheckedUp: the last entry and groups not in the list are skipped, and
        /// SwapValue gets the group and its successor.
        /// </summary>
        public void MoveCheckedDown(Group group)
        {
            int l = CheckedGroupList.Count;

            if (CheckedGroupList.Count > 0)
            {
                Group last = CheckedGroupList[l - 1];
                if (group != last)
                {
                    for (int i = 0; i < l - 1; i++)
                    {
                        if (group == CheckedGroupList[i])
                        {
                            Group.SwapValue(group, CheckedGroupList[i + 1]);
                            RefreshUpDownButton();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the entry and renumbers the rest, then clears IsChecked on the AllGroupList
        /// group with the same ID so both lists agree.
        /// </summary>
        public void DeleteChecked(Group group)
        {
            CheckedGroupList.Remove(group);
            ResortCheckedGroupList();
            RefreshUpDownButton();

            IEnumerable<Group> q = from v in AllGroupList
                                   where v.ID == @group.ID
                                   select v;
            if (q != null)
            {
                q.First().IsChecked = false;
            }
        }

        /// <summary>
        /// Order 1 cannot move up, and an Order equal to the count cannot move down; with three
        /// entries the middle one gets both flags true.
        /// </summary>
        private void RefreshUpDownButton()
        {
            foreach (Group g in CheckedGroupList)
            {
                if (g.Order == 1)
                {
                    g.CanUp = false;
                }
                else
                {
                    g.CanUp = true;
                }

                if (g.Order == CheckedGroupList.Count)
                {
                    g.CanDown = false;
                }
                else
                {
                    g.CanDown = true;
                }
            }
        }
    }
}
