/*
 * Picks items at random, each in proportion to its weight. Callers add items, call
 * ComputeTotalWeight, then call Pick; totalWeight is not updated by AddItem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Misc
{
    public class WeightedRandomPicker<T>
    {
        public IList<WeightedItem> WeightedItems;

        private float totalWeight = 0.0f;

        public WeightedRandomPicker()
        {
            WeightedItems = new List<WeightedItem>();
        }

        public void AddItem(T item, float weight)
        {
            this.WeightedItems.Add(new WeightedItem(item, weight));
        }

        public T Pick()
        {
            // Example: weights 1 and 3 give total 4. A draw of 2.5 passes the first item (running
            // sum 1) and stops at the second (sum 4). If ComputeTotalWeight was never called, the
            // total is 0 and the first item is always returned.
            float random = Random.Range(0.0f, totalWeight);
            float val = 0.0f;

            // The list must hold at least one item, because index 0 is read before the loop.
            T item = WeightedItems[0].item;

            foreach (WeightedItem wi in WeightedItems)
            {
                item = wi.item;
                val += wi.weight;
                if (random <= val)
                {
                    break;
                }
            }

            return item;
        }

        public void ComputeTotalWeight()
        {
            float sum = 0.0f;
            foreach (WeightedItem wi in WeightedItems)
            {
                sum += wi.weight;
            }
            totalWeight = sum;
        }

        public struct WeightedItem
        {
            public T item;
            public float weight;

            public WeightedItem(T item, float weight)
            {
                this.item = item; this.weight = weight;
            }
        }
    }
}
