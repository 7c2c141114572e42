// Stand-in for Unity Standard Assets (AutoMoveAndRotate moves/rotates its transform each frame; ImageEffects is only a namespace the game names).
namespace UnityStandardAssets.Utility
{
	using UnityEngine;

	public class AutoMoveAndRotate : MonoBehaviour
	{
		public Vector3 moveUnitsPerSecond, rotateDegreesPerSecond;

		void Update()
		{
			transform.Translate(moveUnitsPerSecond * Time.deltaTime, Space.Self);
			transform.Rotate(rotateDegreesPerSecond * Time.deltaTime, Space.Self);
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	sealed class Placeholder { }
}
