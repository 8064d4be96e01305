using System.Collections.Generic;

namespace Requirements
{
    /// <summary>
    /// Least-frequently-used cache: frequency nodes are kept in ascending count order, each holding
    /// the keys seen that many times, oldest first. A capacity of -1 means unbounded.
    /// </summary>
    public class LfuCache<TKey, TValue> : ICache<TKey, TValue> {
        private class FreqNode {
            public int count;
            public LinkedList<TKey> items = new LinkedList<TKey>();
        }
        private class LFUItem {
            public TValue value;
            public LinkedListNode<FreqNode> parent;
            public LinkedListNode<TKey> itemNode;
        }

        private int size = 0;
        /// <summary>
        /// Entries are kept in a sorted dictionary, so TKey must be comparable or the dictionary
        /// must be able to order it.
        /// </summary>
        private IDictionary<TKey, LFUItem> entries = new SortedDictionary<TKey, LFUItem>();
        private LinkedList<FreqNode> frequencies = new LinkedList<FreqNode>();

        private int capacity = -1;

        public LfuCache(int capacity)
        {
            this.capacity = capacity;
        }

        public void Put(TKey key, TValue val) {
            //update/store LFU item
            LFUItem item;
            if(entries.TryGetValue(key, out item)) {
                // existing item...remove it for re-adding below
            	entries.Remove(key);
            	RemoveItemFromFreqNode(item.itemNode, item.parent);
            	this.size--;
            }
            
            // Eviction runs only when full and after any old copy of the key is removed, so
            // replacing an existing key never evicts another entry.
            if (capacity != -1 && this.size == this.capacity)
            	RemoveLeastFreqUsed();
            
            this.size++;

            LinkedListNode<FreqNode> node = this.frequencies.First;
            // New items always enter at count 1, which is the head of the list if it exists;
            // otherwise a count-1 node is created in front to keep ascending order.
            if (node == null || node.Value.count != 1) {
                FreqNode newNode = new FreqNode { count = 1 };
                if (node == null) {
                    node = this.frequencies.AddFirst(newNode);
                }
                else {
                    node = this.frequencies.AddBefore(node, newNode);
                }
            }

            // adding/updating an item, so add it to the frequency node with a count of 1 and reference accordingly
            LinkedListNode<TKey> itemNode = node.Value.items.AddLast(key);
            LFUItem newItem = new LFUItem { value = val, parent = node, itemNode = itemNode };
            this.entries[key] = newItem;
        }
        
        // returns the cached value, if it's stored in the cache. Otherwise, returns the default value and returns false.
        public bool TryGetValue(TKey key, out TValue val)
        {
            // lookup item and get it's value
            LFUItem item;
            if (!this.entries.TryGetValue(key, out item))
            {
                val = default(TValue);
                return false;
            }
            LinkedListNode<FreqNode> node = item.parent;
            LinkedListNode<TKey> itemNode = item.itemNode;

            // update freq. node
            LinkedListNode<FreqNode> nextNode = node.Next;
            // The item moves to the node whose count is exactly one higher; if the next node skips
            // a count (say 2 then 5), a new count-3 node is inserted between them.
            if (nextNode == null || nextNode.Value.count != node.Value.count + 1)
            {
                FreqNode newNode = new FreqNode { count = node.Value.count + 1 };
                nextNode = this.frequencies.AddAfter(node, newNode);

            }

            // add item to next frequency node (which has an incremented frequency count) 
            LinkedListNode<TKey> newItemNode = nextNode.Value.items.AddLast(key);

            // keep reference to item, and the freq. node
            item.parent = nextNode;
            // The item is added to the new node before it is removed from the old one, so removing
            // an emptied old node cannot disturb the next node just picked.
            item.itemNode = newItemNode;

            // remove item from previous frequency node
            RemoveItemFromFreqNode(itemNode, node);

            val = item.value;

            return true;
        }

        /// <summary>
        /// Evicts the first key of the lowest-count node, meaning the oldest among the least used.
        /// Does nothing on an empty cache.
        /// </summary>
        private void RemoveLeastFreqUsed() {
            LinkedListNode<FreqNode> node = this.frequencies.First;
            if (node != null) {
                LinkedListNode<TKey> item = node.Value.items.First;
                TKey key = item.Value;
                this.entries.Remove(key);

                RemoveItemFromFreqNode(item, node);
                this.size--;
            }
        }

        /// <summary>
        /// Empty frequency nodes are always dropped, so the list head is always the lowest count
        /// that still has items.
        /// </summary>
        private void RemoveItemFromFreqNode(LinkedListNode<TKey> itemNode, LinkedListNode<FreqNode> node)
        {
            node.Value.items.Remove(itemNode);
            // remove node for freq count, if no items
            if (node.Value.items.First == null)
                this.frequencies.Remove(node);
        }
    }
}
