/*
 * Holds the data for one inbox row: the message, and whether lives were full when the row was
 * built. CellControllerType tells the scroll view to use MessagesCellController for it.
 */
using Renrebex.UI;
using Renrebex.ColorSwitch.Messaging;
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.Ui.Cell
{
	public class MessagesCellData : AbstractCellData
	{
		public MessagesCellData(CsMessage data, bool areLivesFull)
		{
			UserMessageData = data;
			AreLivesFull = areLivesFull;
		}

		public override Type CellControllerType
		{
			get { return typeof(MessagesCellController); }
		}

		public CsMessage UserMessageData
		{
			get;
			private set;
		}

		/// <summary>
		/// This is fixed once the row is built, so a change in lives needs new cells.
		/// </summary>
		public bool AreLivesFull
		{
			get;
			private set;
		}

	}
}
