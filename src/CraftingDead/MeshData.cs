namespace CraftingDead
{
	using System.Collections.Generic;

	using UnityEngine;

	/// <summary>
	/// Vertices, triangles and UVs of a chunk's mesh, and the separate lists of its collider mesh.
	/// </summary>
	public class MeshData
	{
		#region Public fields
		public List<Vector3> vertices;

		public List<int> triangles;

		public List<Vector2> uv;

		public List<Vector3> colVertices = new List<Vector3>();

		public List<int> colTriangles = new List<int>();
		#endregion

		#region Constructors
		public MeshData()
			: this(0)
		{
		}

		/// <summary>
		/// pCapacity is the expected number of vertices.
		/// </summary>
		public MeshData(int pCapacity)
		{
			this.vertices = new List<Vector3>(pCapacity);
			this.triangles = new List<int>(pCapacity * 3 / 2);
			this.uv = new List<Vector2>(pCapacity);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Adds a render vertex and, with pAddToCollider, the same collider vertex.
		/// </summary>
		public void AddVertex(Vector3 pVertex, bool pAddToCollider)
		{
			this.vertices.Add(pVertex);
			if (pAddToCollider)
			{
				this.colVertices.Add(pVertex);
			}
		}

		/// <summary>
		/// Two triangles over the last four vertices added.
		/// </summary>
		public void AddQuadTriangles(bool pAddToCollider)
		{
			AddQuad(this.triangles, this.vertices.Count);
			if (pAddToCollider)
			{
				AddQuad(this.colTriangles, this.colVertices.Count);
			}
		}
		#endregion

		#region Private methods
		private static void AddQuad(List<int> pTriangles, int pCount)
		{
			pTriangles.Add(pCount - 4);
			pTriangles.Add(pCount - 3);
			pTriangles.Add(pCount - 2);
			pTriangles.Add(pCount - 4);
			pTriangles.Add(pCount - 2);
			pTriangles.Add(pCount - 1);
		}
		#endregion
	}
}
