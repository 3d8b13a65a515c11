// Stand-in for the ProBuilder mesh library (ProBuilder2.Common), with the members that
// HighlightNearestFace calls. The plane generator builds a real grid of square faces; materials,
// meshes and colour refreshes are the renderer's part and do nothing.
using System.Collections.Generic;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis { Right, Left, Up, Down, Forward, Backward }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material();
    }

    /// <summary>A quad: its four vertices, and the colour it was given.</summary>
    public class pb_Face
    {
        public int[] distinctIndices;
        public Color color = Color.white;
        public pb_Face(params int[] indices) { distinctIndices = indices; }
    }

    public class pb_Object : MonoBehaviour
    {
        public pb_Face[] faces;
        public Vector3[] vertices;
        public void SetFaceMaterial(pb_Face[] faces, Material material) { }
        public void SetFaceColor(pb_Face face, Color color) => face.color = color;
        public void ToMesh() { }
        public void Refresh() { }
        public void RefreshColors() { }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// A plane across the axis, centred on the new object's origin, cut into (widthCuts + 1) by
        /// (heightCuts + 1) faces with four vertices each.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int across = widthCuts + 1, along = heightCuts + 1;
            var vertices = new List<Vector3>();
            var faces = new List<pb_Face>();
            for (int i = 0; i < across; i++)
            {
                for (int j = 0; j < along; j++)
                {
                    faces.Add(new pb_Face(vertices.Count, vertices.Count + 1, vertices.Count + 2, vertices.Count + 3));
                    foreach (var (u, v) in new[] { (0, 0), (1, 0), (0, 1), (1, 1) })
                    {
                        vertices.Add(OnPlane(axis, width * ((i + u) / (float)across - 0.5f), height * ((j + v) / (float)along - 0.5f)));
                    }
                }
            }
            var plane = new GameObject("Plane").AddComponent<pb_Object>();
            plane.vertices = vertices.ToArray();
            plane.faces = faces.ToArray();
            return plane;
        }

        static Vector3 OnPlane(Axis axis, float u, float v) => axis switch
        {
            Axis.Up or Axis.Down => new Vector3(u, 0, v),
            Axis.Forward or Axis.Backward => new Vector3(u, v, 0),
            _ => new Vector3(0, v, u),
        };
    }
}
