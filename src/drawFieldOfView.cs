/*
 * Renders an enemy's view cone each frame as a flat ring-segment mesh drawn with one material
 * whose texture setMood switches between green and red. Start reads half the view angle and the
 * sight range from DoneEnemySight, then builds the mesh with upward normals and zero uvs. Update
 * rebuilds vertices and triangles around the enemy's current heading and draws them on layer 1.
 */
using UnityEngine;

public class drawFieldOfView : MonoBehaviour
{
    private Mesh mesh;

    public Material material;
	public Texture red;
	public Texture green;

    private int quality = 15;

    private float angle_fov = 40f;

    private float dist_min = 2f;

    private float dist_max = 15f;

    private void Start()
    {
		material.mainTexture = this.green;
		// Half the full angle: the default 110 gives 55 on each side, replacing the 40 set above.
		angle_fov = base.GetComponent<DoneEnemySight>().fieldOfViewAngle / 2;
		dist_max = base.GetComponent<DoneEnemySight>().lengthOfSightRange;
        this.mesh = new Mesh();
        // Each slice needs 4 vertices and 6 indices; quality 15 gives 60 vertices and 90 indices.
        this.mesh.vertices = new Vector3[4 * this.quality];
        this.mesh.triangles = new int[6 * this.quality];
        Vector3[] normals = new Vector3[4 * this.quality];
        Vector2[] uvs = new Vector2[4 * this.quality];
        for (int i = 0; i < uvs.Length; i++)
        {
            uvs[i] = new Vector2(0f, 0f);
        }
        for (int j = 0; j < normals.Length; j++)
        {
            normals[j] = new Vector3(0f, 1f, 0f);
        }
        this.mesh.uv = uvs;
        this.mesh.normals = normals;
    }

	public void setMood(bool isRed)
	{
		if (isRed) {
			material.mainTexture = this.red;
		} else {
			material.mainTexture = this.green;
		}
	}

    private void Update()
    {
        float enemyAngle = this.GetEnemyAngle();
        float minAngle = enemyAngle - this.angle_fov;
        float maxAngle = enemyAngle + this.angle_fov;
        // For heading 0 and half angle 55 the cone spans -55 to 55, so each of 15 slices covers
        // about 7.33 degrees.
        float angleSpace = (maxAngle - minAngle) / this.quality;
        float sliceStartAngle = minAngle;
        float sliceEndAngle = minAngle + angleSpace;
        Vector3 innerStart = Vector3.zero;
        Vector3 outerStart = Vector3.zero;
        Vector3 innerEnd = Vector3.zero;
        Vector3 outerEnd = Vector3.zero;
        Vector3[] vertices = new Vector3[4 * this.quality];
        int[] triangles = new int[6 * this.quality];
        for (int i = 0; i < this.quality; i++)
        {
            // The 0.1 height scales with distance, so it is 0.2 at the inner edge and 1.5 at 15 units.
            Vector3 startDirection = new Vector3(Mathf.Sin(Mathf.Deg2Rad * sliceStartAngle), 0.1f, Mathf.Cos(Mathf.Deg2Rad * sliceStartAngle));
            Vector3 endDirection = new Vector3(Mathf.Sin(Mathf.Deg2Rad * sliceEndAngle), 0.1f, Mathf.Cos(Mathf.Deg2Rad * sliceEndAngle));
            innerStart = this.transform.position + startDirection * this.dist_min;
            outerStart = this.transform.position + startDirection * this.dist_max;
            innerEnd = this.transform.position + endDirection * this.dist_min;
            outerEnd = this.transform.position + endDirection * this.dist_max;
            // Each slice is a quad: v0 inner start, v1 outer start, v2 outer end, v3 inner end,
            // split into triangles v0-v1-v2 and v2-v3-v0.
            int v0 = 4 * i;
            int v1 = 4 * i + 1;
            int v2 = 4 * i + 2;
            int v3 = 4 * i + 3;
            vertices[v0] = innerStart;
            vertices[v1] = outerStart;
            vertices[v2] = outerEnd;
            vertices[v3] = innerEnd;
            triangles[6 * i] = v0;
            triangles[6 * i + 1] = v1;
            triangles[6 * i + 2] = v2;
            triangles[6 * i + 3] = v2;
            triangles[6 * i + 4] = v3;
            triangles[6 * i + 5] = v0;
            sliceStartAngle += angleSpace;
            sliceEndAngle += angleSpace;
        }
        this.mesh.vertices = vertices;
        this.mesh.triangles = triangles;
        // Vertices are already world positions, so the mesh is drawn at the origin with no
        // rotation.
        Graphics.DrawMesh(this.mesh, Vector3.zero, Quaternion.identity, this.material, 1);
    }
    

    private float GetEnemyAngle()
    {
        // Converts forward to a compass angle from +Z toward +X in degrees, matching Update's sin
        // and cos; forward (1,0,0) gives 90, and (0,0,1) gives 0.
        return 90f - 57.29578f * Mathf.Atan2(this.transform.forward.z, this.transform.forward.x);
    }
}
