// Stands in for the maker framework's scroll list (Renrebex.UI): a list of cell data, each shown
// by a cell controller component that RefreshView creates from the data's CellControllerType.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.UI
{
	public abstract class AbstractCellData
	{
		/// <summary>
		/// The component type that shows this data.
		/// </summary>
		public abstract Type CellControllerType { get; }

		/// <summary>
		/// The controller showing this data, null until the list shows it.
		/// </summary>
		public Component CellControllerRef { get; set; }
	}

	public class ScrollViewController : MonoBehaviour
	{
		readonly List<AbstractCellData> Cells = new List<AbstractCellData> ();

		public int Count {
			get { return Cells.Count; }
		}

		public AbstractCellData this[int index] {
			get { return Cells[index]; }
		}

		public void Add (AbstractCellData data)
		{
			Cells.Add (data);
		}

		public void Remove (AbstractCellData data)
		{
			if (Cells.Remove (data)) {
				DestroyCell (data);
			}
		}

		public void Clear ()
		{
			foreach (AbstractCellData data in Cells) {
				DestroyCell (data);
			}
			Cells.Clear ();
		}

		/// <summary>
		/// Creates a cell object under the list for every data that has none yet.
		/// </summary>
		public void RefreshView ()
		{
			foreach (AbstractCellData data in Cells) {
				if (data.CellControllerRef == null) {
					var cell = new GameObject (data.CellControllerType.Name);
					cell.transform.SetParent (transform, false);
					data.CellControllerRef = cell.AddComponent (data.CellControllerType);
				}
			}
		}

		static void DestroyCell (AbstractCellData data)
		{
			if (data.CellControllerRef != null) {
				Destroy (data.CellControllerRef.gameObject);
				data.CellControllerRef = null;
			}
		}
	}
}
