namespace Renrebex.ColorSwitch.Hrle.Data
{
	/// <summary>
	/// A save-me offer type of the difficulty config, known by its id.
	/// </summary>
	public class HrleSaveMeType
	{
		public HrleSaveMeType(string id)
		{
			Id = id;
		}

		public string Id { get; private set; }

		public override string ToString()
		{
			return string.Format("[HrleSaveMeType: Id={0}]", Id);
		}
	}
}
