/*
 * Builds a textured test mesh at run time. On Start, DrawShape makes a new GameObject with a
 * MeshFilter, fills a flat five-vertex fan of three triangles, assigns UVs, then adds a
 * MeshRenderer with a Diffuse material carrying texture2D. DrawShape2 runs only from the Inspector
 * context menu and builds an untextured four-faced pyramid the same way. Each call creates a fresh
 * object, mesh and material, so repeated calls stack copies in the scene.
 */
using UnityEngine;


public class TestDrawLine : MonoBehaviour
{
    public Texture2D texture2D;
    void Start()
    {
        DrawShape();
    }
    [ContextMenu(nameof(DrawShape))]
    private void DrawShape()
    {
        // 创建一个Mesh
        var go = new GameObject("cc");
        var sharedMesh = new Mesh();

        // 绑定Mesh到MeshFillter组件，以显示Mesh
        var meshFillter = go.AddComponent<MeshFilter>();
        meshFillter.sharedMesh = sharedMesh;

        // 定义Mesh的顶点信息
        var vertices = new Vector3[]
        {
            new Vector3(0, 0, 0),
            new Vector3(0, 1, 0),
            new Vector3(1, 1, 0),
            new Vector3(1, 0, 0),
            new Vector3(1, -1, 0),
        };

        // 定义每个三角形的顶点索引值
        var triangles = new int[]
        {
            0,1,2, // 三角形1
            0,2,3, // 三角形2
            0,3,4, // 三角形3
        };
        // Vertex 0 sits at the origin but samples the texture at (0, 0.5), and vertex 4 at (1, -1)
        // samples (0, 0), so the fan stretches and shears the image instead of mapping it one to
        // one.
        float start = 0.5f;

        Vector2 startPos = new Vector2(0f, start);
        Vector2 endPos1 = new Vector2(0, 1);
        Vector2 endPos2 = new Vector2(1, 1);
        Vector2 endPos3 = new Vector2(1, 0);
        // 定义uv
        var uvs = new Vector2[]
        {
            startPos,
            endPos1,
            endPos2,
            endPos3,
            new Vector3(0,0),
        };
        // Vertices go in before triangles because Unity checks every triangle index against the
        // current vertex array on assignment. The uv array must also match the five vertices.
        sharedMesh.vertices = vertices;
        sharedMesh.triangles = triangles;
        sharedMesh.uv = uvs;

        // Mesh变动后，需要重新计算法线、范围以及切线信息
        sharedMesh.RecalculateNormals();
        sharedMesh.RecalculateBounds();
        sharedMesh.RecalculateTangents();

        // 定义一种材质，给MeshRenderer组件
       
        var mat = new Material(Shader.Find("Diffuse"));
        // A white _Color leaves the texture's colours unchanged.
        mat.SetColor("_Color", Color.white);
        mat.mainTexture = texture2D;
        var meshRender = go.AddComponent<MeshRenderer>();
        meshRender.sharedMaterial = mat;

    }
    [ContextMenu(nameof(DrawShape2))]
    private void DrawShape2()
    {
        // 创建一个Mesh
        var go = new GameObject("cc");
        var sharedMesh = new Mesh();

        // 绑定Mesh到MeshFillter组件，以显示Mesh
        var meshFillter = go.AddComponent<MeshFilter>();
        meshFillter.sharedMesh = sharedMesh;

        // 定义Mesh的顶点信息
        var vertices = new Vector3[]
        {
            new Vector3(-1, 0, 0),
            new Vector3(0, 1f, 0),
            new Vector3(1, 0, 0),
            new Vector3(0, 0, 1),
        };

        // 定义每个三角形的顶点索引值
        var triangles = new int[]
        {
            0,1,2, // 三角形1
            2,1,3, // 三角形2
            3,1,0, // 三角形3
            0,2,3, // 三角形4
        };

        // 定义uv
        var uvs = new Vector2[]
        {
            new Vector2(0,1),
            new Vector2(1,0.75f),
            new Vector2(0,0.25f),
            new Vector2(0,1),
        };
        // The four triangles over four vertices close a tetrahedron with its apex at vertex 1.
        // Vertices 0 and 3 share UV (0, 1).
        sharedMesh.vertices = vertices;
        sharedMesh.triangles = triangles;
        sharedMesh.uv = uvs;

        // Mesh变动后，需要重新计算法线、范围以及切线信息
        sharedMesh.RecalculateNormals();
        sharedMesh.RecalculateBounds();
        sharedMesh.RecalculateTangents();

        // 定义一种材质，给MeshRenderer组件

        var mat = new Material(Shader.Find("Diffuse"));
        mat.SetColor("_Color", Color.white);
        var meshRender = go.AddComponent<MeshRenderer>();
        meshRender.sharedMaterial = mat;

    }
}
