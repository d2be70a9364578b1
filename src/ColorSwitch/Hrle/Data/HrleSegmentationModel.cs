namespace Renrebex.ColorSwitch.Hrle.Data
{
	/// <summary>
	/// Features that place a player among the segments; a null feature is not defined.
	/// </summary>
	public class HrleSegmentationModel
	{
		public HrleSegmentationModel(double? totalIapRevenue, double? feature1, double? feature2)
		{
			TotalIapRevenue = totalIapRevenue;
			Feature1 = feature1;
			Feature2 = feature2;
		}

		public double? TotalIapRevenue { get; set; }
		public double? Feature1 { get; private set; }
		public double? Feature2 { get; private set; }

		public override string ToString()
		{
			return string.Format("[HrleSegmentationModel: TotalIapRevenue={0}, Feature1={1}, Feature2={2}]", TotalIapRevenue, Feature1, Feature2);
		}
	}
}
