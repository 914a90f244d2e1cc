// Stand-in for EnhancedUI.EnhancedScroller: ReloadData asks the delegate for every cell and keeps the cell views as children of the scroller.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour { }

    public class EnhancedScroller : MonoBehaviour
    {
        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        /// <summary>Replaces the cell views: one for each of the delegate's cells, under this object, active,
        /// named after its prefab and its index, as the host names an array's elements (row[1]).</summary>
        public void ReloadData(float scrollPositionFactor = 0)
        {
            foreach (var c in cells)
                if (c != null)
                {
                    c.gameObject.SetActive(false);
                    Destroy(c.gameObject);
                }
            cells.Clear();
            if (Delegate == null) return;
            int n = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < n; i++)
            {
                Delegate.GetCellViewSize(this, i);
                var view = Delegate.GetCellView(this, i, i);
                if (view == null) continue;
                view.name += "[" + i + "]";
                view.transform.SetParent(transform, false);
                view.gameObject.SetActive(true);
                cells.Add(view);
            }
        }

        /// <summary>A new instance of the prefab's object, named like the prefab.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var view = Instantiate(cellPrefab);
            view.name = cellPrefab.name;
            return view;
        }
    }
}
