// Stands in for the maker framework's mesh spring effect (Renrebex.Graphics.VertexSpring); there
// is no mesh to bend here, so only its enabled flag matters.
using UnityEngine;

namespace Renrebex.Graphics
{
	public class VertexSpring : MonoBehaviour
	{
	}
}
