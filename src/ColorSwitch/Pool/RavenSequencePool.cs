namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// Pool of the sequences of one sequence type.
	/// </summary>
	public class RavenSequencePool : AbstractPool<RavenSequenceHolder> {
	}
}
