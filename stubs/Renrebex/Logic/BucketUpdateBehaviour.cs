// Stands in for the maker framework's Renrebex.Logic.BucketUpdateBehaviour, the base of the
// behaviours the framework updates in buckets; here it is a plain MonoBehaviour.
using UnityEngine;

namespace Renrebex.Logic
{
	public class BucketUpdateBehaviour : MonoBehaviour
	{
		protected virtual void Awake ()
		{
		}
	}
}
