/*
 * Generates a unit cube with ProBuilder and paints each group of shared vertex indices its own
 * fully saturated hue, spaced evenly around the colour wheel. It then writes the colours back and
 * refreshes the mesh.
 */
using UnityEngine;
using System;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		// Use this for initialization
		void Start ()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

			int distinctFaceColors = pb.sharedIndices.Length;

			Color[] distinctColors = new Color[distinctFaceColors];

			// With n groups, group i gets hue i/n·360; for example, n = 8 gives 0, 45, … 315
			// degrees, and 360 is never reached.
			for(int i = 0; i < distinctFaceColors; i++)
				distinctColors[i] = HSVtoRGB( ((float)i / (float)distinctFaceColors) * 360f, 1f, 1f);

			// set the vertex color for each index position shared by this face 
			Color[] col = pb.colors;

			for(int i = 0; i < pb.sharedIndices.Length; i++)
			{
				foreach(int index in pb.sharedIndices[i].array)
				{
					col[index] = distinctColors[i];
				}
			}

			pb.SetColors(col);
			pb.Refresh();
		}

		/**
		 * Convert a hue, saturation and value to an RGB color.
		 */
		 private static Color HSVtoRGB(float h, float s, float v)
		 {
 		   if (s == 0)
    			return new Color(v, v, v, 1);

   		 	// The hue is split into six 60-degree sectors. For example, h = 90 gives i = 1 and f =
   		 	// 0.5, so with s = v = 1, q = 0.5 and the result is (0.5, 1, 0).
   		 	h /= 60;
    		int i = (int)Mathf.Floor(h);
    		float f = h - i;

			float p = v * (1f - s);
   			float q = v * (1f - s * f);
   			float t = v * (1f - s * (1f - f));

			switch (i)
			{
				case 0: return new Color(v, t, p, 1);
				case 1: return new Color(q, v, p, 1);
				case 2: return new Color(p, v, t, 1);
				case 3: return new Color(p, q, v, 1);
				case 4: return new Color(t, p, v, 1);
				default: return new Color(v, p, q, 1);
			}
		}
	}
}
