/*
 * Lazily creates one T per nonzero integer key on first request, returns the same instance
 * afterwards, and tracks the largest key seen.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemCache<T> where T : class, new() {
   private int maxKey;
   private Dictionary<int, T> items = new Dictionary<int, T>();

   public ItemCache() {
   }

   public T GetOrCreate(int key) {
      // Key zero returns null and is never stored.
      if (key == 0) {
         return default(T);
      }
      T item;
      item = default(T);
      if (items.TryGetValue(key, out item)) {
         return item;
      }
      item = Activator.CreateInstance<T>();
      items.Add(key, item);
      // Negative keys are cached but never raise maxKey, which starts at zero.
      if (key > maxKey) {
         maxKey = key;
      }
      return item;
   }

   public int GetMaxKey() {
      return maxKey;
   }
}
