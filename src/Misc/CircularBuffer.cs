namespace Misc
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 环形缓冲区.
    /// </summary>
    public class CircularBuffer<T> : IEnumerable<T>
    {
        private T[] buffer;

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularBuffer{T}" /> class.
        /// </summary>
        /// <param name="capacity">Circular buffer capacity.</param>
        public CircularBuffer(int capacity)
        {
            this.Capacity = capacity;
            this.Size = 0;
            this.HeadIndex = 0;
            this.TailIndex = 0;

            this.buffer = new T[capacity];
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public int Capacity { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        private int HeadIndex { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        private int TailIndex { get; set; }

        /// <summary>
        /// Indexer.
        /// </summary>
        /// <param name="n">An index.</param>
        /// <returns>T.</returns>
        public T this[int n]
        {
            get
            {
                // Access the buffer from the beginning, instead of an absolute position
                if (n >= this.Size || n < 0)
                {
                    Debug.LogError("Circular Buffer gets element: index " + n + " out of range, Size = " + this.Size);
                }

                // n counts from the oldest element, not from the start of the array.
                return this.buffer[(this.HeadIndex + n) % this.Capacity];
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public T First
        {
            get
            {
                return this[0];
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public T Last
        {
            get
            {
                return this[this.Size - 1];
            }
        }

        /// <summary>
        /// Add to queue tail.
        /// </summary>
        /// <param name="element">T.</param>
        public void Add(T element)
        {
            // When full, the new element overwrites the oldest slot and the head moves past it.
            // Capacity 3, adding a, b, c, d: the array holds d, b, c, head is 1, and reads give b,
            // c, d.
            this.buffer[this.TailIndex++] = element;
            if (this.TailIndex == this.Capacity)
            {
                this.TailIndex = 0;
            }

            if (this.Size < this.Capacity)
            {
                this.Size++;
            }
            else
            {
                this.HeadIndex = (this.HeadIndex + 1) % this.Capacity;
            }
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear()
        {
            // Only the indices are reset; old elements stay in the array until overwritten, but
            // are no longer reachable through the buffer.
            this.Size = 0;
            this.HeadIndex = 0;
            this.TailIndex = 0;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <returns>An enumerator over this.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Access the buffer from the beginning, instead of an absolute position
            int it = 0;
            // Lazy: Size and HeadIndex are read at each step, so adding while enumerating changes
            // what is yielded.
            while (it < this.Size)
            {
                yield return this.buffer[(this.HeadIndex + it) % this.Capacity];
                it++;
            }
        }
    }
}
