using UnityEngine;

/// <summary>
/// Draws a ring target: one coloured band per ring data, from the centre out, in the local XY
/// plane.
/// </summary>
public class RoundTargetRenderer : MonoBehaviour
{
    /// <summary>
    /// Band i runs from radius i to i+1 times targetRadius/ringCount, in `sampling` segments and
    /// its ring data's colour; faces are wound to be seen from -Z.
    /// </summary>
    public void RestMesh(ShootingTarget target)
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null) meshFilter = gameObject.AddComponent<MeshFilter>();
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer == null) meshRenderer = gameObject.AddComponent<MeshRenderer>();
        if (meshRenderer.sharedMaterial == null) meshRenderer.sharedMaterial = target.roundMaterial;

        int sampling = target.sampling;
        float ringWidth = target.targetRadius / target.ringCount;
        Vector3[] vertices = new Vector3[target.ringCount * sampling * 2];
        Color[] colors = new Color[vertices.Length];
        int[] triangles = new int[target.ringCount * sampling * 6];
        for (int i = 0; i < target.ringCount; i++)
        {
            Color color = target.GetRingData(i).color;
            int first = i * sampling * 2;
            for (int j = 0; j < sampling; j++)
            {
                float angle = j * Mathf.PI * 2 / sampling;
                Vector3 dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
                // Vertex 2j is on the inner edge, 2j+1 on the outer edge.
                vertices[first + j * 2] = dir * (i * ringWidth);
                vertices[first + j * 2 + 1] = dir * ((i + 1) * ringWidth);
                colors[first + j * 2] = colors[first + j * 2 + 1] = color;

                int inner = first + j * 2;
                int nextInner = first + (j + 1) % sampling * 2;
                int t = (i * sampling + j) * 6;
                triangles[t] = inner;
                triangles[t + 1] = nextInner + 1;
                triangles[t + 2] = inner + 1;
                triangles[t + 3] = inner;
                triangles[t + 4] = nextInner;
                triangles[t + 5] = nextInner + 1;
            }
        }

        Mesh mesh = new Mesh();
        mesh.name = "RoundTarget";
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.colors = colors;
        meshFilter.mesh = mesh;
    }
}
