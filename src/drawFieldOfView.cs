using UnityEngine;

/// <summary>
/// Draws the guard's view cone as a fan of quads, rebuilt every frame.
/// </summary>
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
		// Needs DoneEnemySight on the same object. The cone is split across both sides, so 110
		// gives 55 each way.
		angle_fov = base.GetComponent<DoneEnemySight>().fieldOfViewAngle / 2;
		dist_max = base.GetComponent<DoneEnemySight>().lengthOfSightRange;
        this.mesh = new Mesh();
        // Each slice is one quad with four vertices and six indices. At quality 15 that is 60
        // vertices and 90 indices.
        this.mesh.vertices = new Vector3[4 * this.quality];
        this.mesh.triangles = new int[6 * this.quality];
        Vector3[] array = new Vector3[4 * this.quality];
        Vector2[] array2 = new Vector2[4 * this.quality];
        for (int i = 0; i < array2.Length; i++)
        {
            array2[i] = new Vector2(0f, 0f);
        }
        for (int j = 0; j < array.Length; j++)
        {
            // Every normal points up. All UVs are zero, so the whole fan samples one texel of the
            // texture.
            array[j] = new Vector3(0f, 1f, 0f);
        }
        this.mesh.uv = array2;
        this.mesh.normals = array;
    }

	/// <summary>
	/// This changes the texture on the assigned material itself, not a per-guard copy.
	/// </summary>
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
        float num = enemyAngle - this.angle_fov;
        float num2 = enemyAngle + this.angle_fov;
        // With 55 degrees each side and quality 15, each slice spans 110 / 15, about 7.3 degrees.
        float angleSpace = (num2 - num) / (float)this.quality;
        float num3 = num;
        float num4 = num + angleSpace;
        Vector3 vector = Vector3.zero;
        Vector3 vector2 = Vector3.zero;
        Vector3 vector3 = Vector3.zero;
        Vector3 vector4 = Vector3.zero;
        Vector3[] array = new Vector3[4 * this.quality];
        int[] array2 = new int[6 * this.quality];
        for (int i = 0; i < this.quality; i++)
        {
            // 0.0174532924 converts degrees to radians. The 0.1 height scales with distance, so it
            // is 0.2 at the inner edge and 1.5 at 15 units.
            Vector3 a = new Vector3(Mathf.Sin(0.0174532924f * num3), 0.1f, Mathf.Cos(0.0174532924f * num3));
            Vector3 a2 = new Vector3(Mathf.Sin(0.0174532924f * num4), 0.1f, Mathf.Cos(0.0174532924f * num4));
            // The fan starts at dist_min, leaving a 2 unit ring around the guard undrawn.
            vector = this.transform.position + a * this.dist_min;
            vector2 = this.transform.position + a * this.dist_max;
            vector3 = this.transform.position + a2 * this.dist_min;
            vector4 = this.transform.position + a2 * this.dist_max;
            int num5 = 4 * i;
            int num6 = 4 * i + 1;
            int num7 = 4 * i + 2;
            int num8 = 4 * i + 3;
            array[num5] = vector;
            array[num6] = vector2;
            // Order is inner, outer, next outer, next inner, so triangles (0,1,2) and (2,3,0)
            // cover the quad.
            array[num7] = vector4;
            array[num8] = vector3;
            array2[6 * i] = num5;
            array2[6 * i + 1] = num6;
            array2[6 * i + 2] = num7;
            array2[6 * i + 3] = num7;
            array2[6 * i + 4] = num8;
            array2[6 * i + 5] = num5;
            num3 += angleSpace;
            num4 += angleSpace;
        }
        this.mesh.vertices = array;
        this.mesh.triangles = array2;
        // DrawMesh lasts one frame, so it runs every Update. Vertices are already in world space,
        // hence zero position and identity rotation, on layer 1.
        Graphics.DrawMesh(this.mesh, Vector3.zero, Quaternion.identity, this.material, 1);
    }
    

    private float GetEnemyAngle()
    {
        // Heading in degrees with 0 along +z and 90 along +x, matching the sin and cos order
        // above. For example, forward (1,0,0) gives 90.
        return 90f - 57.29578f * Mathf.Atan2(this.transform.forward.z, this.transform.forward.x);
    }
}
