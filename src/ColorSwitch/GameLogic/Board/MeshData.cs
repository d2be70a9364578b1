/*
 * Gathers vertices, UVs and triangle indices in lists, then copies them into a new Unity Mesh
 * whose normals are recomputed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	public class MeshData
	{
		public List<Vector3> Vertices = new List<Vector3>();
		public List<int> Triangles = new List<int>();
		public List<Vector2> UVs = new List<Vector2>();

		public Mesh CreateMesh()
		{
			var mesh = new Mesh
			{
				vertices = Vertices.ToArray(),
				uv = UVs.ToArray(),
				triangles = Triangles.ToArray()
			};

			mesh.RecalculateNormals();
			return mesh;
		}

		/// <summary>
		/// Indices point into Vertices, and each call adds one triangle as three entries.
		/// </summary>
		public void AddTriangle(int a, int b, int c)
		{
			Triangles.Add(a);
			Triangles.Add(b);
			Triangles.Add(c);
		}
	}
}
