/*
 * Message-event ids for the EPrivacy and Privo legal-terms entries.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class LegalTerms
	{
		public const int EPrivacy = -1073876476;

		public const int Privo = 2135760031;
	}
}
