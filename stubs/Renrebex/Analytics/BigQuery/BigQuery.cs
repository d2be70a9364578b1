// Stands in for the maker framework's analytics tracker (Renrebex.Analytics.BigQuery): events are
// kept in a list instead of being sent.
using System.Collections.Generic;

namespace Renrebex.Analytics.BigQuery
{
	public interface IBigQueryEventBuilder
	{
		IBigQueryEventBuilder SetP1 (string value);

		IBigQueryEventBuilder SetP3 (int value);

		IBigQueryEventBuilder SetP4 (int value);

		IBigQueryEventBuilder SetCustomData (string value);

		void Add ();
	}

	/// <summary>
	/// One tracked event.
	/// </summary>
	public class BigQueryEvent : IBigQueryEventBuilder
	{
		readonly BigQueryTracker Tracker;

		public string Category { get; private set; }
		public string Name { get; private set; }
		public string P1 { get; private set; }
		public int? P3 { get; private set; }
		public int? P4 { get; private set; }

		internal BigQueryEvent (BigQueryTracker tracker, string category, string name)
		{
			Tracker = tracker;
			Category = category;
			Name = name;
		}

		public IBigQueryEventBuilder SetP1 (string value)
		{
			P1 = value;
			return this;
		}

		public IBigQueryEventBuilder SetP3 (int value)
		{
			P3 = value;
			return this;
		}

		public IBigQueryEventBuilder SetP4 (int value)
		{
			P4 = value;
			return this;
		}

		public IBigQueryEventBuilder SetCustomData (string value)
		{
			return this;
		}

		public void Add ()
		{
			Tracker.Events.Add (this);
		}
	}

	/// <summary>
	/// The builder handed out while tracking is off: it records nothing.
	/// </summary>
	public class DummyBigQueryEventBuilder : IBigQueryEventBuilder
	{
		public IBigQueryEventBuilder SetP1 (string value) { return this; }

		public IBigQueryEventBuilder SetP3 (int value) { return this; }

		public IBigQueryEventBuilder SetP4 (int value) { return this; }

		public IBigQueryEventBuilder SetCustomData (string value) { return this; }

		public void Add () { }
	}

	public class BigQueryTracker
	{
		public bool Enabled { get; set; } = true;

		/// <summary>
		/// Every event added, oldest first.
		/// </summary>
		public List<BigQueryEvent> Events { get; } = new List<BigQueryEvent> ();

		public IBigQueryEventBuilder CreateBuilder (string category, string name, bool immediate = true)
		{
			if (!Enabled) {
				return new DummyBigQueryEventBuilder ();
			}
			return new BigQueryEvent (this, category, name);
		}
	}
}
