/*
 * Buckets objects of any type into a uniform grid over a 2D boundary, so a position lookup only
 * touches nearby objects. CreateCells must run first: it sets the boundary, the cell counts and
 * the cell size, and allocates a flat row-major array of empty slots. AddEntity maps a position to
 * a clamped cell index and creates that cell on first use. EntitiesNearPos walks the 3x3 block of
 * cells around the position's cell and skips slots never filled, while the gizmo methods draw the
 * grid and the cells such a query visits.
 */
using Misc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RaceTrack
{
    /// <summary>
    /// A way to split the entire world into a grid, with each grid unit called a cell.
    /// Each cell stores groups of objects. Sorting search for objects by their positions between cells can be fast.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class WorldPartition<T>
    {
        #region Public

        public struct CellIndex
        {
            public int x;
            public int y;

            public CellIndex(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            /// <summary>
            /// Checks only against zero; the upper limits come from the clamping in GetCellIndex
            /// and the range checks in CellIndicesNearPos.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    return x >= 0 && y >= 0;
                }
            }
        }

        public class Cell
        {
            private List<T> entities = new List<T>();

            public Cell() 
            { 

            }

            /// <summary>
            /// Returns the cell's own list, not a copy, so changes made through it alter the cell.
            /// </summary>
            public List<T> Entities
            {
                get { return entities; }
            }

            public int CellCount
            {
                get
                {
                    return entities.Count;
                }
            }

            public void AddEntity(T entity)
            {
                entities.Add(entity);
            }
        }

        public WorldPartition()
        {

        }

        public Bounds2D Boundary
        {
            get;
            set;
        }

        public int CellCountX
        {
            get;
            set;
        }

        public int CellCountY
        {
            get;
            set;
        }

        public Vector2 CellSize
        {
            get;
            set;
        }

        public Cell[] Cells
        {
            get;
            set;
        }

        public void AddEntity(T entity, Vector2 position)
        {
            // GetCellIndex clamps outside positions into edge cells, so the index can only be
            // invalid here when a cell count is zero or negative.
            CellIndex index = GetCellIndex(position);
            if (!index.IsValid)
            {
                Debug.LogWarning("WorldPartition.AddEntity: position " + position.ToString() + "out of range");
                return;
            }

            Cell cell = CreateGetCell(index);
            cell.AddEntity(entity);
        }

        public void CreateCells(Bounds2D boundary, int cx, int cy)
        {
            this.Boundary = boundary;
            CellCountX = cx;
            CellCountY = cy;
            int cellCount = cx * cy;
            // Slots start as null; a cell is allocated only once an entity lands in it.
            Cells = new Cell[cellCount];
            // Example: a 100 by 50 boundary with cx 4 and cy 2 gives cells of 25 by 25.
            CellSize = new Vector2(boundary.Size.x / cx, boundary.Size.y / cy);
        }

        /// <summary>
        /// Enumerates lazily, cell by cell from lower to higher y, so entities come out grouped by
        /// cell rather than sorted by distance.
        /// </summary>
        public IEnumerable<T> EntitiesNearPos(Vector2 position)
        {
            foreach (Cell cell in CellsNearPos(position))
            {
                foreach (T entity in cell.Entities)
                {
                    yield return entity;
                }
            }
        }

        public void OnDrawGizmos()
        {
            Color oldColor = Gizmos.color;
            Gizmos.color = Color.yellow;

            Vector2 min = Boundary.Min;
            Vector2 max = Boundary.Max;

            // Draw horizontal lines

            for (int y = 0; y <= CellCountY; y++)
            {
                // CellCountY + 1 lines are drawn so that both outer edges of the grid appear.
                float y1 = min.y + y * CellSize.y;
                GizmosEx.DrawLine(new Vector2(min.x, y1), new Vector2(max.x, y1));
            }

            // Draw vertical lines

            for (int x = 0; x <= CellCountX; x++)
            {
                float x1 = min.x + x * CellSize.x;
                GizmosEx.DrawLine(new Vector2(x1, min.y), new Vector2(x1, max.y));
            }

            Gizmos.color = oldColor;
        }

        public void OnDrawGizmosCellsNearPos(Vector2 position)
        {
            Color oldColor = Gizmos.color;
            Gizmos.color = Color.magenta;
            foreach (CellIndex index in CellIndicesNearPos(position))
            {
                Vector2 min = Boundary.Min;
                // Centre of the cell: with min (0,0), cells of 25 and index (2,1), this gives
                // (62.5, 37.5).
                float x = min.x + (0.5f + index.x) * CellSize.x;
                float y = min.y + (0.5f + index.y) * CellSize.y;
                Gizmos.color = Color.magenta;
                GizmosEx.DrawCircle(new Vector2(x, y), 4);
                Gizmos.color = Color.cyan;
                GizmosEx.DrawCircle(new Vector2(x, y), 5);
                Gizmos.color = Color.yellow;
                GizmosEx.DrawCircle(new Vector2(x, y), 6);
            }
            Gizmos.color = oldColor;
        }

        #endregion

        #region Private

        /// <summary>
        /// Skips slots that are still null, so only cells that have received at least one entity
        /// are returned.
        /// </summary>
        public IEnumerable<Cell> CellsNearPos(Vector2 position)
        {
            foreach (CellIndex index in CellIndicesNearPos(position))
            {
                Cell cell = GetCell(index);
                if (cell != null)
                {
                    yield return cell;
                }
            }
        }

        /// <summary>
        /// This method assumes that CellCount.x * CellCount.y == Cells.Length.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        IEnumerable<CellIndex> CellIndicesNearPos(Vector2 position)
        {
            // The centre cell is clamped like any other, so a position far outside the boundary
            // still searches the nearest edge cells.
            CellIndex cellIndex = GetCellIndex(position);
            if (!cellIndex.IsValid)
            {
                yield break;
            }

            // Neighbours outside the grid are skipped, so in a grid of at least 3 by 3 an interior
            // cell yields 9 indices, an edge cell 6 and a corner cell 4.
            for (int j = -1; j <= 1; j++)
            {
                int y = cellIndex.y + j;
                if (y < 0 || y >= CellCountY)
                {
                    continue;
                }
                for (int i = -1; i <= 1; i++)
                {
                    int x = cellIndex.x + i;
                    if (x < 0 || x >= CellCountX)
                    {
                        continue;
                    }

                    yield return new CellIndex(x, y);
                }
            }
        }

        CellIndex GetCellIndex(Vector2 position)
        {
            // The cast truncates toward zero, so with cells of 25 a position at x = -10 already
            // gives 0, x = -30 gives -1 and is clamped to 0, and x = 130 gives 5 and is clamped to
            // CellCountX - 1.
            int x = (int)((position.x - Boundary.Min.x) / CellSize.x);
            if (x >= CellCountX)
            {
                x = CellCountX - 1;
            }
            else if (x < 0)
            {
                x = 0;
            }

            int y = (int)((position.y - Boundary.Min.y) / CellSize.y);
            if (y >= CellCountY)
            {
                y = CellCountY - 1;
            }
            else if (y < 0)
            {
                y = 0;
            }
            return new CellIndex(x, y);
        }

        Cell CreateGetCell(CellIndex cellIndex)
        {
            // Row-major flattening: with CellCountX 4, index (3,1) maps to slot 7.
            int index = cellIndex.x + cellIndex.y * CellCountX;
            if (Cells[index] == null)
            {
                Cells[index] = new Cell();
            }

            return Cells[index];
        }

        Cell GetCell(CellIndex cellIndex)
        {
            int index = cellIndex.x + cellIndex.y * CellCountX;
            return Cells[index];
        }

        Cell GetCell(int x, int y)
        {
            int index = x + y * CellCountX;
            return Cells[index];
        }

        #endregion
    }
}
