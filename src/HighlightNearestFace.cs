/*
 * Moves this object over a generated plane along a Perlin noise path and paints the plane face
 * whose center lies nearest to it blue. Start builds and colors the plane and tilts the main
 * camera down at it. Each Update then whitens the last highlighted face, finds the nearest face by
 * scanning all of them with FaceCenter, and refreshes the colors.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
    private pb_Object target;
    private pb_Face nearest;
    public float travel = 50;
    public float speed = .2f;

    void Start()
    {
        // create the target plane
        target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
        target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
        target.transform.position = new Vector3(travel * 0.5f, 0f, travel * 0.5f);
        target.ToMesh();
        target.Refresh();

        // modify the main camera to look down on the x/z plane
        Camera c = Camera.main;
        c.transform.position = new Vector3(25f, 40f, 0f);
        c.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
    }

    void Update()
    {
        // Scaling time by speed slows the walk; with speed 0.2, ten seconds in gives t = 2.
        float t = Time.time * speed;

        // animate this object based on the perlin noise landscape
        var pos = new Vector3(
                        Mathf.PerlinNoise(t, t) * travel,
                        2f,
                        Mathf.PerlinNoise(t + 1f, t + 1f) * travel
                    );

        transform.position = pos;

        if (target == null)
        {
            Debug.LogWarning("Missing the ProBuilder Mesh target!");
            return;
        }

        // FaceCenter reads pb.vertices, which are in the plane's local space, so the object's
        // position is converted into that space before distances are compared.
        pos = target.transform.InverseTransformPoint(transform.position);

        // reset the last selected face
        if (nearest != null)
            target.SetFaceColor(nearest, Color.white);

        float dist = Mathf.Infinity;
        // Seeding with the first face keeps nearest non-null after the loop, which needs the plane
        // to have at least one face.
        nearest = target.faces[0];

        // find new nearest face
        for (int i = 0; i < target.faces.Length; i++)
        {
            float d = Vector3.Distance(pos, FaceCenter(target, target.faces[i]));

            if (d < dist)
            {
                dist = d;
                nearest = target.faces[i];
            }
        }

        // highlight new nearest face
        target.SetFaceColor(nearest, Color.blue);
        target.RefreshColors();
    }

    private Vector3 FaceCenter(pb_Object pb, pb_Face face)
    {
        Vector3[] v = pb.vertices;
        Vector3 c = Vector3.zero;

        // Distinct indices list each vertex once, so vertices shared by the face's triangles do
        // not pull the average toward themselves.
        foreach (int i in face.distinctIndices)
        {
            c.x += v[i].x;
            c.y += v[i].y;
            c.z += v[i].z;
        }
        int length = face.distinctIndices.Length;

        c.x /= length;
        c.y /= length;
        c.z /= length;

        return c;
    }
}
