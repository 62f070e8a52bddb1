/*
 * Turns a mesh into a progress bar by moving every vertex from index 2 on so vertex 2 sits at
 * (progress + 0.01) × range from vertex 0; with vertex 0 at 0 and vertex 2 at 1, range is 1.035
 * and progress 0.5 puts it at 0.52785.
 */
using UnityEngine;

public class MeshBar : MonoBehaviour {
	
	private Mesh mesh;
	private float startPos;
	private float range;
	private Vector3[] verts;
	private bool initialized;

	private void Awake()
	{
		if(!initialized) Init();
	}
	
	private void Init()
	{
		mesh = GetComponent<MeshFilter>().mesh;
		verts = mesh.vertices;
		startPos = verts[0].x;
		range = verts[2].x - startPos + 0.035f;
		initialized = true;
	}

	public void SetProgress(float progress)
	{
		if(!initialized) Init();

		float offset = verts[2].x - startPos;
		for (int i = 2; i < verts.Length; i++)
		{
			verts[i].x -= offset - (progress + 0.01f)*range;
		}
		mesh.vertices = verts;
	}
}
