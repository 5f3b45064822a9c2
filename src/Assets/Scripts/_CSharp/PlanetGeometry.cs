/*
 * Builds a sphere mesh at startup, split into a grid of patches that each get their own submesh,
 * material and texture. Any previous mesh contents are cleared first. The first pass fills
 * vertices, normals and UVs patch by patch. Each patch is a (rows+1) by (columns+1) grid whose UVs
 * run 0 to 1, so one texture covers it, and edge vertices are repeated in neighbouring patches.
 * The second pass writes the triangles for each submesh, and the third sets up one material per
 * patch.
 */
using UnityEngine;

[System.Serializable]
public class PlanetGeometry : MonoBehaviour {
    public int subdivision = 20;
    public float radius = 1.0f;
    public int splitting = 0;
    public Texture[] textures;
    public bool transparent = false;

    public void Start () {
        var mr = GetComponent<MeshRenderer>();
        var mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();

        int th = 1;
        int tw = 1;

        // Splitting n gives 2^n patches around the longitude and half as many in latitude; for
        // example, splitting 2 gives th 4 and tw 2, so 8 patches and 8 textures.
        if (splitting > 0) {
            th = 1 << splitting;
            tw = th/2;
        }

        var textureCount = th*tw;

        var th_size = subdivision;
        var tw_size = subdivision;
        // A single patch spans the full circle of longitude, so it gets twice as many columns as
        // rows to keep cells near square.
        if (splitting == 0)
            tw_size *= 2;

        var tex_points = (th_size+1)*(tw_size+1);
        // overlap and whole are the column and row counts over the whole sphere, so each grid step
        // covers 2π/overlap of longitude and π/whole of latitude.
        var overlap = tw_size*th;
        var whole = th_size*tw;

        var vertex_count = tex_points*textureCount;

        var vertices = new Vector3[vertex_count];
        var normals = new Vector3[vertex_count];
        var uv = new Vector2[vertex_count];

        var p = 0;

        for (float x_t = 0.0f; x_t < tw; x_t++) {
            var x_c = Mathf.PI*((x_t/tw) - 0.5f);

            for (float y_t = 0.0f; y_t < th; y_t++) {
                var y_c = Mathf.PI*2.0f*((y_t/th));
                for (float th_n = 0.0f; th_n <= th_size; th_n++) {
                    var th_e = th_n/th_size;
                    // Latitude runs from -π/2 at the first row of band 0 up to π/2 at the last row
                    // of the last band; z is the pole axis.
                    var phi = Mathf.PI*(th_n/whole) + x_c;
                    var vc_y = Mathf.Sin(phi);
                    var vc_f = Mathf.Cos(phi);

                    for (float tw_n = 0.0f; tw_n <= tw_size; tw_n++) {
                        var tw_e = tw_n/tw_size;
                        var psi = Mathf.PI*2.0f*(tw_n/overlap) + y_c;

                        var vec = new Vector3((vc_f * Mathf.Cos(psi)), 
                                            (vc_f * Mathf.Sin(psi)), 
                                            vc_y);
                        vertices[p] = vec * radius;
                        normals[p] = vec;
                        uv[p] = new Vector2 (tw_e, 1-th_e);
                        p++;
                    }
                }
            }
        }
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uv;

        // Two triangles per grid cell, and each patch's triangles index only its own block of
        // tex_points vertices.
        int aVertexCount = th_size*tw_size*2;

        mesh.subMeshCount = textureCount;

        var t = 0;

        for (var x_t = 0; x_t < tw; x_t++) {
            for (var y_t = 0; y_t < th; y_t++) {
                // This is the same x_t-major order as the vertex loop, so texId picks both the
                // submesh and the vertex block offset tId.
                var texId = x_t*th + y_t;
                var tId = texId * tex_points;
                t = 0;
                var triangles = new int[aVertexCount*3];
                for (var th_n = 0; th_n < th_size; th_n++) {
                    for (var tw_n = 0; tw_n < tw_size; tw_n++) {
                        var _1 = tId +th_n*(tw_size+1)+tw_n;
                        var _2 = _1+1;
                        var _3 = _1+tw_size+1;
                        var _4 = _3+1;
                        triangles[t*3+0] = _1;
                        triangles[t*3+1] = _2;
                        triangles[t*3+2] = _3;
                        t++;
                        
                        triangles[t*3+0] = _2;
                        triangles[t*3+1] = _4;
                        triangles[t*3+2] = _3;
                        t++;
                    }
                }
                mesh.SetTriangles(triangles, texId);
            }
        }

        mr.materials = new Material[textureCount];

        for (var x_t = 0; x_t < tw; x_t++) {
            for (var y_t = 0; y_t < th; y_t++) {
        		var texId = x_t*th + y_t;
                int _tex = texId;
                Material mat = mr.materials[texId];

                if (transparent)
                    mat.shader = Shader.Find("Particles/Alpha Blended");
                else mat.shader = Shader.Find("Diffuse");
                mat.color = Color.white;
                // textures needs at least textureCount entries, one per patch in texId order.
                mat.mainTexture = textures[_tex];
            }
        }
    }
}
