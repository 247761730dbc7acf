/*
 * On Start, makes sure the MeshFilter has a mesh, warns about each material whose main texture
 * does not use Repeat wrap mode, then calls RebuildMesh, whose body is empty.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add both components, so the GetComponent calls in Start find them.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class HexTile : MonoBehaviour
{
    private Mesh mesh;

    private void Start()
    {
        MeshFilter filter = GetComponent<MeshFilter>();

        mesh = filter.mesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = "Curve Line Mesh";
            filter.mesh = mesh;
        }

        Material[] materials = GetComponent<MeshRenderer>().materials;

        for (int i=0; i<materials.Length; i++)
        {
            // Materials with no main texture are skipped, and any other mode such as Clamp logs
            // one warning per material.
            if(materials[i].mainTexture != null && materials[i].mainTexture.wrapMode != TextureWrapMode.Repeat)
            {
                Debug.LogWarning("Main texture of " + materials[i].name + " should have \'Repeat\' wrap mode");
            }
        }

        RebuildMesh();
    }

    private void RebuildMesh()
    {

    }
}
