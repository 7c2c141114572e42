// Stand-in for Dreamteck Splines (plain: keeps point sizes, clip range and colour, builds no mesh).
using System.Collections.Generic;
using UnityEngine;

namespace Dreamteck.Splines
{
	public class SplineComputer : MonoBehaviour
	{
		public List<float> pointSizes = new List<float>();

		public void SetPointSize(int index, float size)
		{
			while (pointSizes.Count <= index) pointSizes.Add(1f);
			pointSizes[index] = size;
		}
	}

	public class SplineRenderer : MonoBehaviour
	{
		public double clipFrom, clipTo = 1.0;
		public Color color = Color.white;
		public void SetClipRange(double from, double to) { clipFrom = from; clipTo = to; }
	}
}
