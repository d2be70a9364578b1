namespace Renrebex.ColorSwitch.Hrle.Data
{
	/// <summary>
	/// A group of players, described by the features of its model.
	/// </summary>
	public class HrleSegment
	{
		public HrleSegment(string id, HrleSegmentationModel segmentationModel)
		{
			Id = id;
			SegmentationModel = segmentationModel;
		}

		public string Id { get; private set; }
		public HrleSegmentationModel SegmentationModel { get; private set; }

		public override string ToString()
		{
			return string.Format("[HrleSegment: Id={0}, SegmentationModel={1}]", Id, SegmentationModel);
		}
	}
}
