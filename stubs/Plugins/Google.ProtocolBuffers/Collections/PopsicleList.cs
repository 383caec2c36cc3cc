// Stand-in for Google.ProtocolBuffers.Collections.PopsicleList (protobuf-csharp-port Lite): a list that freezes once its message is built.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Collections
{
    public interface IPopsicleList<T> : IList<T>
    {
    }

    public sealed class PopsicleList<T> : IPopsicleList<T>
    {
        private readonly List<T> m_items = new List<T>();
        private bool m_readOnly;

        /// <summary>
        /// After this, every change throws NotSupportedException.
        /// </summary>
        public void MakeReadOnly()
        {
            m_readOnly = true;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsReadOnly
        {
            get { return m_readOnly; }
        }

        public T this[int index]
        {
            get { return m_items[index]; }
            set
            {
                ValidateModification();
                m_items[index] = value;
            }
        }

        public void Add(T item)
        {
            // A null item is stored here, while the protobuf-csharp-port list rejects null with
            // ArgumentNullException whenever T can hold null.
            ValidateModification();
            m_items.Add(item);
        }

        public void Clear()
        {
            ValidateModification();
            m_items.Clear();
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        public int IndexOf(T item)
        {
            return m_items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            ValidateModification();
            m_items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            ValidateModification();
            return m_items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            ValidateModification();
            m_items.RemoveAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void ValidateModification()
        {
            if (m_readOnly)
            {
                throw new NotSupportedException("List is read-only");
            }
        }
    }
}
