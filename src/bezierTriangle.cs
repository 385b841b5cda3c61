/*
 * Builds a one-triangle mesh from p0, p1, p2 and newUV on this object's MeshFilter, adding one if
 * it is missing. The indices list the triangle in both windings, so both faces render. Update
 * copies the fields into the mesh every frame, so changes to them show up.
 */
using UnityEngine;
 
public class bezierTriangle : MonoBehaviour
{
 	public Vector3 p0;
 	public Vector3 p1; 
 	public Vector3 p2;
 	
 	public Vector2[] newUV;
 	
 	public Mesh mesh;
 	
 	public void Start () 
 	{
         MeshFilter meshFilter;
         if ((gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter) == null)
             meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
         else
             meshFilter = (gameObject.GetComponent(typeof(MeshFilter))) as MeshFilter;
 		  
 		mesh = new Mesh ();
 		meshFilter.mesh = mesh;
 		mesh.Clear();

	    // Assign basic triangle vertices.         
	    mesh.vertices = new Vector3[] {p0,p1,p2};  
		
		// Generate texture UV coords
        mesh.uv = newUV;
 
        // Assign triangle
		mesh.triangles = new int[] {0, 1, 2, 2, 1, 0};
 	}

 	public void Update () 
 	{          
        mesh.vertices = new Vector3[] {p0,p1,p2};  
		mesh.uv = newUV;
 	}
}
