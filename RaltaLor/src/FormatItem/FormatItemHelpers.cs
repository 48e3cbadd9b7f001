using System;
using System.Collections.ObjectModel;
using RaltaLor.Model;
using System.Collections.Generic;

namespace RaltaLor.FormatItem
{
    public static class FormatItemHelpers
    {
        /// <summary>
        /// Merges runs of identical adjacent keystrokes into one, summing KeyCount; e.g. Tab×1,
        /// Tab×2, A becomes Tab×3, A. Null or empty lists are left as they are.
        /// </summary>
        public static void CompressKeyPresses(ObservableCollection<IFormatItem> list)
        {
            if (list != null)
            {
                if (list.Count > 0)
                {
                    int i = 0;
                    IFormatItem prevItem = null;

                    while (i < list.Count)
                    {
                        FormatItemKeyPress item = list[i] as FormatItemKeyPress;

                        // if the item is the same as the previous one
                        if (item != null && prevItem != null && FormatItemKeyPressComparer.Instance.Equals(item, (FormatItemKeyPress)prevItem))
                        {
                            // increment the key counts
                            (list[i - 1] as FormatItemKeyPress).KeyCount += item.KeyCount;

                            // just delete this item
                            list.RemoveAt(i);

                            // and decrement the count
                            --i;
                        }

                        prevItem = item;
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns nesting depth: contents of an if sit one level deeper, an else sits at its if's
        /// level, and an end-if closes the level. An unmatched end-if drives the count negative.
        /// </summary>
        public static void UpdateLevels(ObservableCollection<IFormatItem> list)
        {
            int count = 0;

            foreach (IFormatItem item in list)
            {
                item.Level = count;

                if (item is FormatItemConditionalIf)
                {
                    item.Level = count;
                    ++count;
                }
                else if (item is FormatItemConditionalElse)
                {
                    item.Level = count > 0 ? count - 1 : count;
                    // note that we don't increment the count for a conditional else but don't just reduce the level either
                    // it needs to leave the caller at the right level for this
                }
                else if (item is FormatItemConditionalEndIf)
                {
                    // Decrementing before assigning puts the end-if on the same level as its
                    // matching if.
                    --count;
                    item.Level = count;
                }
                else
                {
                    item.Level = count;
                }
            }
        }

        /// <summary>
        /// Relies on each item's Clone, so how deep the copy goes depends on each type.
        /// </summary>
        public static List<IFormatItem> DeepCopy(List<IFormatItem> source)
        {
            List<IFormatItem> deepCopy = new List<IFormatItem>();

            foreach(IFormatItem item in source)
            {
                deepCopy.Add(item.Clone());
            }

            return deepCopy;
        }
        
    }
}
