/*
 * Observable list of menu items that also indexes each non-separator by its ID, giving direct
 * lookup alongside the ordered view a menu binds to. Only adding and clearing are allowed; remove,
 * replace and move throw, so the list and the index cannot drift apart. GetItemFromAllChildren
 * searches nested submenus through each item's Children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    public class ObservableKeyedCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
        where T:MenuItemTool
    {
        Dictionary<Enum, T> _keyedCollection;

        internal ObservableKeyedCollection() : base()
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "ObservableKeyedCollection");
            _keyedCollection = new Dictionary<Enum,T>();
        }

        protected override void ClearItems()
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "ClearItems");
            base.ClearItems();
            _keyedCollection.Clear();
        }

        protected override void InsertItem(int index, T item)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "InsertItem", "{0}", index);
            base.InsertItem(index, item);
            // Separators share one ID, so they are kept out of the index; every other ID must be
            // unique within one collection, because Dictionary.Add throws on a repeated key.
            if ((RecorderMenuItem)item.ID != RecorderMenuItem.Separator)
            {
                _keyedCollection.Add(item.ID, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "RemoveItem", "{0}", index);
            throw new NotSupportedException();
        }

        protected override void SetItem(int index, T item)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "SetItem", "{0}", index);
            throw new NotSupportedException();
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "MoveItem", "{0}, {1}", oldIndex, newIndex);
            throw new NotSupportedException();
        }

        public T GetItem(RecorderMenuItem id)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "GetItem");
            if (id == RecorderMenuItem.Separator)
            {
                return null;
            }
            // An ID that is not in this collection throws KeyNotFoundException;
            // GetItemFromAllChildren covers nested or optional lookups.
            return _keyedCollection[id];
        }

        public T GetItemFromAllChildren(RecorderMenuItem id)
        {
            Trace.LogEnter("ObservableKeyedCollection<T>", "GetItemFromAllChildren");
            if (id == RecorderMenuItem.Separator)
            {
                return null;
            }
            T result = null;
            if (_keyedCollection.ContainsKey(id))
            {
                result = _keyedCollection[id];
            }
            else
            {
                // Depth-first search through keyed items only; it returns the first match found,
                // or null when no level holds the ID.
                foreach (MenuItemTool child in _keyedCollection.Values)
                {
                    result = (T)child.Children.GetItemFromAllChildren(id);

                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }
    }
}
